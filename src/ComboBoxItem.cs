using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// ObjectItemDropdownPanel 中的一行，显示 Texts。
    /// </summary>
    public class ComboBoxItem : Label
    {
        /// <summary>
        /// 行上显示的文本
        /// </summary>
        public string Texts
        {
            get { return this.Text; }
            set { this.Text = value; }
        }
    }
}
