using System;
using System.IO;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 默认设置
    /// </summary>
    public static class DefaultSetting
    {
        /// <summary>
        /// 表情图片所在的文件夹，位于运行程序的目录下。
        /// </summary>
        public static readonly string EMOTION_FOLDER = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Emotion");
    }
}
