namespace AlvaLix.Skin
{
    /// <summary>
    /// 窗体标题栏上显示的系统按钮
    /// </summary>
    public enum FormSystemBtn
    {
        /// <summary>
        /// 只显示关闭按钮
        /// </summary>
        SystemClose
    }
}
