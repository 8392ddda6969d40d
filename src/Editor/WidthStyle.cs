namespace AlvaLix.WinFormControl.Editor
{
    /// <summary>
    /// 表格宽度的单位
    /// </summary>
    public enum WidthStyle
    {
        /// <summary>
        /// 像素
        /// </summary>
        Pixel,
        /// <summary>
        /// 百分比
        /// </summary>
        Percent
    }
}
