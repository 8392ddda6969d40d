namespace AlvaLix.EnumUtility
{
    /// <summary>
    /// 滚动条类型（水平或者垂直）
    /// </summary>
    public enum ScrollBarType
    {
        /// <summary>
        /// 水平滚动条
        /// </summary>
        HScrollBar,
        /// <summary>
        /// 垂直滚动条
        /// </summary>
        VScrollBar
    }
}
