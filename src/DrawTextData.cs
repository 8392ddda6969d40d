/*
 * Holds one piece of text with the font and rectangle to draw it in, plus a completed flag; the
 * class only stores these values and draws nothing itself.
 */
using System;
using System.Drawing;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// Completed starts false and neither constructor sets it, while the parameterless constructor
    /// leaves text, font and rectangle at their defaults.
    /// </summary>
    internal class DrawTextData
    {
        #region Private Member
        private String _text;
        private Font _font;
        private Rectangle _textRect;
        private bool _completed;
        #endregion

        #region Constructors
        public DrawTextData() { }
        public DrawTextData(string text, Font font, Rectangle textRect)
        {
            this._text = text;
            this._font = font;
            this._textRect = textRect;
        }
        #endregion

        #region Public Properties

        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public Font Font
        {
            get { return this._font; }
            set { this._font = value; }
        }

        public Rectangle TextRect
        {
            get { return this._textRect; }
            set { this._textRect = value; }
        }

        public bool Completed
        {
            get { return this._completed; }
            set { this._completed = value; }
        }
        #endregion
    }
}
