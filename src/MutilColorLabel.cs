/*
 * A Label that draws its own text line by line, wrapping at the control width and painting every
 * occurrence of HighString in a separate color. OnPaint measures the text and resizes the control
 * to fit the computed line count. It splits the text around HighString and draws the ordinary
 * pieces and the highlights in turn, recording a rectangle for each highlight drawn. OnMouseMove
 * and OnMouseLeave switch the highlight color by testing the pointer against those rectangles and
 * repainting, and OnMouseDown raises HighStringClick when a press lands in one. The rectangles are
 * rebuilt on every paint, so hit testing follows the latest layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace AlvaLix.WinFormControl
{
	public class MutilColorLabel:System.Windows.Forms.Label
    {
        private System.ComponentModel.IContainer components = null;
        private string highString;
        private Color highColor = Color.Red;
        private Color highColorOn = Color.Blue;
		/// <summary>
		/// Extra pixels added below each text line; OnPaint adds it to the measured text height
		/// both for line spacing and for the control height.
		/// </summary>
		private int lineDistance = 5;
        /// <summary>
        /// Color the highlight brush is built from at paint time; the mouse handlers switch it
        /// between highColor and highColorOn.
        /// </summary>
        private Color drawColor = Color.Red;
		/// <summary>
		/// Hit areas of highlighted text from the last paint, one per drawn highlight or highlight
		/// fragment, each as tall as a full line including lineDistance.
		/// </summary>
		private List<RectangleF> highStrRect = new List<RectangleF>();
        private EventHandler highStringClick;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

		#region 事件

        /// <summary>
        /// Raised by OnMouseDown when a press falls inside a recorded highlight rectangle; handlers
        /// are kept in the highStringClick field.
        /// </summary>
        public event EventHandler HighStringClick
        {
            add { highStringClick += value; }
            remove { highStringClick -= value; }
        }

        #endregion

        #region 属性
        [Description("鼠标放在高亮显示的文本上的颜色"), DefaultValue(typeof(Color), "(0,0,255)")]
        public Color HighColorOn
        {
            get { return highColorOn; }
            set { highColorOn = value; }
        }
		[Description("文本的行距"), DefaultValue(5)]
		public int LineDistance
		{
			get { return lineDistance; }
			set { lineDistance = value; }
		}

		[Description("高亮显示的文本")]
		public string HighString
        {
            get { return highString; }
            set { highString = value; }
        }

        [Description("高亮显示的文本颜色"), DefaultValue(typeof(Color), "(255,0,0)")]
        public Color HighColor
        {
            get { return highColor; }
            // Also resets the current draw color, so the new color is used at the next paint and
            // not only after the mouse leaves.
            set { highColor = value; drawColor = value; }
        }
        #endregion

        public MutilColorLabel()
        {
            InitializeComponent();
        }
		/// <summary>
		/// 重绘
		/// </summary>
		/// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
			// The line count is the measured text width over the control width, rounded, plus one:
			// 230 px of text in a 100 px control gives 2 + 1 = 3 lines, and with 15 px text and
			// LineDistance 5 the control is resized to 60 px.
			highStrRect.Clear();
            //绘图用
            Graphics g = e.Graphics;
            //要绘制的文本
            string text = this.Text;
            //字体格式
            Font font = this.Font;
            //正常文本显示笔刷
            SolidBrush sb = new SolidBrush(ForeColor);

            //获取文本长度
            SizeF text_size = g.MeasureString(this.Text, this.Font);
            //计算文本行数
            int lineCount = Convert.ToInt16(text_size.Width / this.Width) + 1;
            //重设控件高度
            this.Height = Convert.ToInt16((text_size.Height + lineDistance) * lineCount);
            //重画时的高度增量
            float lineHeight = text_size.Height + lineDistance;

            //关闭自动调整
            this.AutoSize = false;

            //文本X坐标
            float x = 0;
            //文本Y坐标
            float y = 0;


            //字符串显示格式
            StringFormat sf = new StringFormat();
            //重查找时每一步的增量
            int splitIndex = 1;

            //是否存在需要高亮的文本
            bool hasHighText = false;

            //存储分割后的字符串
            List<string> sonString = new List<string>();

            //绘制高亮文字用的笔刷
            Brush highBrush = new SolidBrush(this.drawColor);

            //一个完整高亮文字的尺寸
            SizeF highStringSize = SizeF.Empty;

            if (highString == null || highString.Length == 0)
            {
                hasHighText = false;
            }
            else
            {
                hasHighText = true;
                // Split keeps empty pieces, so pieces and highlight occurrences alternate:
                // "ab*cd*e" with "*" gives "ab", "cd", "e", and text that begins with the
                // highlight gives an empty first piece.
                sonString.AddRange(this.Text.Split(new string[] { highString }, StringSplitOptions.None));
                // Width of one whole highlight, used to advance x and to size its hit rectangle.
                highStringSize = g.MeasureString(highString, this.Font);
            }


            // sum counts the characters of the current line already drawn; lastLineStr holds the
            // tail of a highlight cut off at the end of the previous line.
            int sum = 0;
            string lastLineStr = "";

            //循环计算每一行的数据
            for (int i = 0; i < lineCount; i++)
            {
                //每次的X坐标都是固定的
                x = 0;

                //每次的Y坐标等于原Y坐标加上一个Y的增量
                y = Convert.ToInt16(text_size.Height * i) + i * lineDistance;

                //重置统计
                sum = 0;

                //循环确定控件可以显示的字符个数
                int j = 0;
                // Finds where to break: splitIndex = j when j characters fit and j + 1 do not. If
                // the rest fits, j reaches text.Length and this is the last line.
                for (; j < text.Length; j++)
                {
                    string halfText = text.Substring(0, j);
                    string fullText = text.Substring(0, j + 1);
                    //获取文字全长
                    SizeF halfSize = g.MeasureString(halfText, this.Font);
                    //判断在该宽度下是否还能存放更多的字符
                    if (halfSize.Width <= this.Width)
                    {
                        //获取添加一个字符后的宽度
                        SizeF fullSize = g.MeasureString(fullText, this.Font);
                        //判断添加这个字符是否会造成布局超宽
                        if (fullSize.Width > this.Width)
                        {
                            //记录分割位置
                            splitIndex = j;
                            // If not even one character fits, splitIndex is 0; that line is then
                            // empty and the text does not shrink.
                            break;
                        }
                    }
                }

                //若循环结束变量未发生变化，则证明文本长度已不足以分行，到此操作完成
                if (j == text.Length)
                {
                    // The rest of the text fits, so it is drawn as the last line and the outer
                    // loop ends.
                    string halfText = text;

                    //绘制文本
                    if (!hasHighText)
                    {
                        g.DrawString(halfText, font, sb, x, y, sf);
                        break;
                    }
                    else
                    {
                        //判断第一个字符是否是高亮文字
                        if (halfText.IndexOf(highString) == 0)
                        {
                            g.DrawString(highString, this.Font, highBrush, x, y, sf);
                            highStrRect.Add(new RectangleF(x, y, highStringSize.Width, lineHeight));
                            x += highStringSize.Width;
                            sum += highString.Length;
                            // At the start of the text the empty piece split off before this highlight
                            // is dropped, or the loop below draws the highlight again. A highlight cut
                            // at the end of the line above is drawn whole here, so no tail is left.
                            if (string.IsNullOrEmpty(lastLineStr)) sonString.RemoveAt(0);
                            lastLineStr = string.Empty;
                        }
                        else
                        {
                            //若上一行的高亮文字多余，则把多余的高亮文字绘制到这一行
                            if (!string.IsNullOrEmpty(lastLineStr))
                            {
                                // A highlight cut at the end of the previous line continues here:
                                // its remaining characters are drawn first in the highlight color
                                // and counted in sum.
                                SizeF high = g.MeasureString(lastLineStr, this.Font);
                                g.DrawString(lastLineStr, this.Font, highBrush, x, y, sf);
                                highStrRect.Add(new RectangleF(x, y, high.Width, lineHeight));

                                x += high.Width;
                                sum += lastLineStr.Length;
                                lastLineStr = string.Empty;
                            }
                        }

                        //循环分断
                        for (int ii = 0; ii < sonString.Count; ii++)
                        {
                            //判断该部分分断后是否达到文字最大长度，即最后一行，处理完毕可以退出循环
                            if (sum + sonString[ii].Length >= halfText.Length)
                            {
                                // This piece reaches the end of the text, so only the characters
                                // still left on the line are drawn and the loop stops.
                                g.DrawString(sonString[ii].Substring(0, halfText.Length - sum), this.Font, sb, x, y);
                                break;
                            }
                            else
                            {
                                g.DrawString(sonString[ii], this.Font, sb, x, y);
                                //记算当前分段的长度给x增量
                                x += g.MeasureString(sonString[ii], this.Font).Width;
                                //统计已经绘制的长度
                                sum += sonString[ii].Length;

                                //绘除被绘制完毕的字符段
                                sonString.RemoveAt(ii);
                                // Drawn pieces are removed, so the next undrawn piece moves to
                                // index ii; the decrement keeps the loop on it.
                                ii--;

                                //判断高亮文字的添加情况
                                if (sonString.Count > 0 || halfText.LastIndexOf(highString) + highString.Length >= halfText.Length - 1)
                                {
                                    // Reached when pieces remain or the last highlight of the line
                                    // ends within its final character, so a whole highlight
                                    // follows the piece just drawn.
                                    g.DrawString(highString, this.Font, highBrush, x, y);
                                    highStrRect.Add(new RectangleF(x, y, highStringSize.Width, lineHeight));
                                    x += highStringSize.Width;
                                    sum += highString.Length;
                                }
                            }
                        }

                        // The last line is finished, so the outer loop ends even if lineCount
                        // allows more lines.
                        break;
                    }
                }
                else
                {
                    // The first splitIndex characters are drawn on this line, and text keeps only
                    // the rest for the next one.
                    string halfText = text.Substring(0, splitIndex);
                    text = text.Substring(splitIndex);
                    if (!hasHighText)
                    {
                        g.DrawString(halfText, font, sb, x, y, sf);
                    }
                    else
                    {
                        if (halfText.IndexOf(highString) == 0)
                        {
                            g.DrawString(highString, this.Font, highBrush, x, y, sf);
                            highStrRect.Add(new RectangleF(x, y, highStringSize.Width, lineHeight));

                            x += highStringSize.Width;
                            sum += highString.Length;
                            if (string.IsNullOrEmpty(lastLineStr)) sonString.RemoveAt(0);
                            lastLineStr = string.Empty;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(lastLineStr))
                            {
                                SizeF high = g.MeasureString(lastLineStr, this.Font);
                                g.DrawString(lastLineStr, this.Font, highBrush, x, y, sf);
                                highStrRect.Add(new RectangleF(x, y, high.Width, lineHeight));

                                x += high.Width;
                                sum += lastLineStr.Length;
                                lastLineStr = string.Empty;
                            }
                        }

                        for (int ii = 0; ii < sonString.Count; ii++)
                        {
                            // Strictly greater here: a piece ending exactly at the line end is
                            // drawn whole and removed, and the whole highlight then carries to the
                            // next line through lastLineStr.
                            if (sum + sonString[ii].Length > halfText.Length)
                            {
                                g.DrawString(sonString[ii].Substring(0, halfText.Length - sum), this.Font, sb, x, y);

                                // The drawn part is cut from the piece, which stays at index ii so
                                // the next line resumes with its remainder: sum 6, a 10-character
                                // line and piece "abcdefg" draw "abcd" and leave "efg".
                                string newString = sonString[ii].Remove(0, halfText.Length - sum);
                                sonString.RemoveAt(ii);
                                sonString.Insert(ii, newString);
                                break;
                            }
                            else
                            {
                                g.DrawString(sonString[ii], this.Font, sb, x, y);
                                x += g.MeasureString(sonString[ii], this.Font).Width;
                                sum += sonString[ii].Length;
                                sonString.RemoveAt(ii);
                                ii--;

                                // A highlight that does not fit is split: with a 10-character
                                // line, sum 8 and highlight "xyz", "xy" is drawn here and "z" is
                                // kept in lastLineStr for the start of the next line.
                                if (sum + highString.Length > halfText.Length)
                                {
                                    g.DrawString(highString.Substring(0, halfText.Length - sum), this.Font, highBrush, x, y);
                                    highStrRect.Add(new RectangleF(x, y, g.MeasureString(highString.Substring(0, halfText.Length - sum), this.Font).Width, lineHeight));
                                    lastLineStr = highString.Substring(halfText.Length - sum);

                                    break;
                                }
                                else
                                {
                                    g.DrawString(highString, this.Font, highBrush, x, y);
                                    highStrRect.Add(new RectangleF(x, y, highStringSize.Width, lineHeight));
                                    x += highStringSize.Width;
                                    sum += highString.Length;
                                }
                            }
                        }
                    }
                }
            }

            // The brushes and string format are created on every paint and released here.
            sb.Dispose();
			highBrush.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Inside any recorded rectangle the highlight color becomes HighColorOn, otherwise
        /// HighColor; each move repaints the control, which also rebuilds the rectangles.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (highStrRect != null)
            {
                bool inSize = false;
                foreach (RectangleF r in highStrRect)
                {
                    if (r.Contains(e.Location))
                    {
                        inSize = true;
                        break;
                    }
                }
                if (inSize)
                {
                    drawColor = highColorOn;
                }
                else
                {
                    drawColor = highColor;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// Leaving the control restores the normal highlight color, since no further move event
        /// arrives to reset it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            drawColor = highColor;
            this.Refresh();
        }

        /// <summary>
        /// A press inside a highlight rectangle raises HighStringClick once, with null event data,
        /// stopping at the first matching rectangle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (highStrRect != null)
            {
                foreach (RectangleF r in highStrRect)
                {
                    if (r.Contains(e.Location))
                    {
                        if (highStringClick != null)
                            highStringClick(this, null);
                        break;
                    }
                }
            }
        }
    }
}
