/*
 * Discards typed characters other than digits and control keys, so only numeric keystrokes reach
 * the box.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
	/// <summary>
	/// 功能描述: 只能输入数字的TextBox控件
	/// </summary>
	public class NumberTextBox : TextBox
	{
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char keyChar = e.KeyChar;
			// Control characters such as Backspace still pass through.
			if (!Char.IsDigit(keyChar) && !Char.IsControl(keyChar))
			{
				e.Handled = true;//只响应数字和控制键
				return;
			}
			base.OnKeyPress(e);
		}
	}
}
