/*
 * Holds one emotion file's quick input code, name and file name, all fixed at construction,
 * together with a key built from the file name without its extension. No member has a setter, so
 * the key always matches the file name that was passed in. The single-argument constructor fills
 * the code and the name with empty strings.
 */
using System.IO;

namespace AlvaLix.WinFormControl.PopupControl {

    /// <summary>
    /// 一个表情文件：文件名、快捷输入码、名称，以及形如 "/:EK000:" 的唯一键。
    /// </summary>
    public class EmotionFileItem {

        private string quickInputCode;
        private string name;
        private string fileName;
        private string key;

        /// <param name="quickInputCode">快捷输入码，如 "/jy"</param>
        /// <param name="name">名称</param>
        /// <param name="fileName">文件名，如 "000.gif"</param>
        public EmotionFileItem(string quickInputCode, string name, string fileName) {
            this.quickInputCode = quickInputCode;
            this.name = name;
            this.fileName = fileName;
            // 键由去掉扩展名的文件名组成，"000.gif" 得到 "/:EK000:"
            this.key = "/:EK" + Path.GetFileNameWithoutExtension(fileName) + ":";
        }

        /// <summary>
        /// 文件夹中扫描到的表情，没有快捷输入码和名称。
        /// </summary>
        public EmotionFileItem(string fileName) : this(string.Empty, string.Empty, fileName) {
        }

        public string QuickInputCode {
            get { return this.quickInputCode; }
        }

        public string Name {
            get { return this.name; }
        }

        public string FileName {
            get { return this.fileName; }
        }

        /// <summary>
        /// Files that differ only in extension or directory get the same key. For example,
        /// "000.gif" and "sub\000.png" both give "/:EK000:".
        /// </summary>
        public string Key {
            get { return this.key; }
        }
    }
}
