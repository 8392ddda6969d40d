/*
 * Defines an emotion item with text, tooltip and image that the Windows Forms designer writes out
 * as a constructor call, plus a static catalog of emotion image files. The converter picks the
 * EmotionItem constructor that matches which fields are set. The catalog is filled once in its
 * static constructor: fixed entries first, then every .gif under the emotion folder whose file
 * name is not already taken. A copy sorted by key is then kept for FileItems. The key and
 * quick-code lookups are built lazily from the unsorted list on first access and then cached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Collections.Generic;
using AlvaLix.Setting;
using System.Linq;

namespace AlvaLix.WinFormControl.PopupControl {

    /// <summary>
    /// 表情项：文本、提示和图片，设计器通过 EmotionItemConverter 写出。
    /// </summary>
    [TypeConverter(typeof(EmotionItemConverter))]
    public class EmotionItem {

        private string text;
        private string toolTip;
        private Image image;

        public EmotionItem() {
        }

        public EmotionItem(string text) {
            this.text = text;
        }

        public EmotionItem(string text, Image image) : this(text) {
            this.image = image;
        }

        public EmotionItem(string text, string toolTip, Image image) : this(text, image) {
            this.toolTip = toolTip;
        }

        public string Text {
            get { return this.text; }
            set { this.text = value; }
        }

        public string ToolTip {
            get { return this.toolTip; }
            set { this.toolTip = value; }
        }

        public Image Image {
            get { return this.image; }
            set { this.image = value; }
        }
    }


    public class EmotionItemConverter: TypeConverter {

        public EmotionItemConverter() {

        }

        /// <summary>
        /// Advertising InstanceDescriptor lets the designer ask ConvertTo for a constructor call
        /// when it writes an EmotionItem into generated code.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            if (null == destinationType) {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType == typeof(InstanceDescriptor) && value is EmotionItem) {
                EmotionItem emotionItem = (EmotionItem)value;
                MemberInfo memberInfo = null;
                object[] values = null;
                // Chooses the longest constructor whose arguments are all present: Text "a" with
                // an empty ToolTip and an image selects (string, Image), while empty Text always
                // falls through to the parameterless constructor whatever the other fields hold.
                if (!string.IsNullOrEmpty(emotionItem.Text) && !string.IsNullOrEmpty(emotionItem.ToolTip) && emotionItem.Image != null) {
                    memberInfo = typeof(EmotionItem).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(Image) });
                    values = new object[] { emotionItem.Text, emotionItem.ToolTip, emotionItem.Image };
                } else if (!string.IsNullOrEmpty(emotionItem.Text) && emotionItem.Image != null) {
                    memberInfo = typeof(EmotionItem).GetConstructor(new Type[] { typeof(string), typeof(Image) });
                    values = new object[] { emotionItem.Text, emotionItem.Image };
                } else if (!string.IsNullOrEmpty(emotionItem.Text)) {
                    memberInfo = typeof(EmotionItem).GetConstructor(new Type[] { typeof(string) });
                    values = new object[] { emotionItem.Text };
                } else {
                    memberInfo = typeof(EmotionItem).GetConstructor(Type.EmptyTypes);
                }
                // GetConstructor yields null when no constructor matches; passing true marks the
                // descriptor complete, so the designer writes only the constructor call and no
                // property assignments.
                if (null != memberInfo) {
                    return new InstanceDescriptor(memberInfo, values, true);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }




    public static class EmotionFileManager {

        /// <summary>
        /// Items are added only during static construction; the lookups below are all derived from
        /// this list.
        /// </summary>
        private static List<EmotionFileItem> fileItems = new List<EmotionFileItem>();
        private static List<EmotionFileItem> OrderedfileItems = null;

        private static Dictionary<string, EmotionFileItem> keyItems = null;
        private static Dictionary<string, EmotionFileItem> searchCodeItems = null;

        public static List<EmotionFileItem> FileItems {
            get {
                return OrderedfileItems;
            }
        }

        public static Dictionary<string, EmotionFileItem> KeyItems {
            get {
                if (null == keyItems) {
                    // Built on first read and cached afterward; ToDictionary throws if two items
                    // share a key.
                    keyItems = fileItems.ToDictionary((emi) => emi.Key);
                }
                return keyItems;
            }
        }

        public static Dictionary<string, EmotionFileItem> SearchCodeItems {
            get {
                if (null == searchCodeItems) {
                    // Items with a null or empty quick input code are left out of this lookup.
                    searchCodeItems = fileItems.Where((item) => {
                        return !string.IsNullOrEmpty(item.QuickInputCode);
                    }).ToDictionary((emi) => emi.QuickInputCode);

                }
                return searchCodeItems;
            }
        }

        /// <summary>
        /// Matches "/:EK" followed by three or more digits and a colon.
        /// </summary>
        public static string RegexKeyPattern {
            get {
                return "/:EK\\d{3,}:";
            }
        }

        /// <summary>
        /// Matches a slash followed by one to ten characters other than a newline.
        /// </summary>
        public static string RegexCodePattern {
            get {
                return @"/.{1,10}";
            }
        }


        /// <summary>
        /// Order matters: the fixed entries must be registered before the folder scan so their file
        /// names are skipped there, and sorting runs last so FileItems includes both groups.
        /// </summary>
        static EmotionFileManager() {
            RegisterCustomItems();
            RegisterDefaultItems();
            OrderedfileItems = Sort();

        }

        static void RegisterCustomItems() {
            fileItems.Add(new EmotionFileItem("/jy","惊讶","000.gif"));
            fileItems.Add(new EmotionFileItem("/pj","撇嘴","001.gif"));
            fileItems.Add(new EmotionFileItem("/se","色","002.gif"));
            fileItems.Add(new EmotionFileItem("/hx","害羞","003.gif"));
            fileItems.Add(new EmotionFileItem("/kuk","酷","004.gif"));
            fileItems.Add(new EmotionFileItem("/ll","流泪","005.gif"));
            fileItems.Add(new EmotionFileItem("", "", "006.gif"));
            fileItems.Add(new EmotionFileItem("/bz","闭嘴","007.gif"));
            fileItems.Add(new EmotionFileItem("/shui","睡觉","008.gif"));
            fileItems.Add(new EmotionFileItem("/dk","大哭","009.gif"));
            fileItems.Add(new EmotionFileItem("/qd","糗大了","010.gif"));
            fileItems.Add(new EmotionFileItem("/zhh","左哼哼","011.gif"));
            fileItems.Add(new EmotionFileItem("/yhh","右哼哼","012.gif"));
            fileItems.Add(new EmotionFileItem("/gz", "鼓掌", "025.gif"));
        }

        static void RegisterDefaultItems() {
            // Indexes the entries registered so far by file name, so a scanned file already
            // covered by a fixed entry is not added a second time.
            Dictionary<string, EmotionFileItem> currentItems =  fileItems.ToDictionary((fi)=>fi.FileName);

            // Searches subfolders too and keeps only the file name; if the folder is missing,
            // GetFiles throws, which fails the static constructor and every later use of the class
            // with a TypeInitializationException.
            string[] filePaths = System.IO.Directory.GetFiles(DefaultSetting.EMOTION_FOLDER, "*.gif",System.IO.SearchOption.AllDirectories);
            foreach (var filePath in filePaths) {
                string fileName = System.IO.Path.GetFileName(filePath);
                if (!currentItems.ContainsKey(fileName)) {
                    fileItems.Add(new EmotionFileItem(fileName));
                }
            }

        }

        /// <summary>
        /// Returns a new list ordered by key; fileItems itself keeps registration order.
        /// </summary>
        static List<EmotionFileItem> Sort() {
            return fileItems.OrderBy((fi) => fi.Key).ToList();
        }


    }


}
