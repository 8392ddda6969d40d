/*
 * Holds the settings for a table: row and column counts, width with its WidthStyle, and cell
 * padding, cell spacing and border sizes. Every value is set through the constructor and can be
 * read or replaced through a property, with no validation.
 */
namespace AlvaLix.WinFormControl.Editor
{
    public class TableClass
    {
        /// <summary>
        /// Default two-by-two table; the only constructor assigns every field, so these initial
        /// values are replaced on construction.
        /// </summary>
        private int row = 2;//行
        private int col = 2;//列
        /// <summary>
        /// Float, so it can hold a fractional measure; how it is read depends on widthStyle.
        /// </summary>
        private float width = 200;//宽度
        /// <summary>
        /// Padding, space and border all default to 1 and take any int, including zero or
        /// negatives.
        /// </summary>
        private int padding = 1; //cellpadding
        private int space = 1; //cellspace 
        private int border = 1; //border
        public int Row
        {
            get
            {
                return row;
            }

            set
            {
                row = value;
            }
        }
        public int Col
        {
            get
            {
                return col;
            }

            set
            {
                col = value;
            }
        }

        public float Width
        {
            get
            {
                return width;
            }

            set
            {
                width = value;
            }
        }

        private WidthStyle widthStyle;
        public WidthStyle WidthStyle
        {
            get
            {
                return widthStyle;
            }

            set
            {
                widthStyle = value;
            }
        }

        public int Padding
        {
            get
            {
                return padding;
            }

            set
            {
                padding = value;
            }
        }

        public int Space
        {
            get
            {
                return space;
            }

            set
            {
                space = value;
            }
        }

        public int Border
        {
            get
            {
                return border;
            }

            set
            {
                border = value;
            }
        }
        /// <summary>
        /// Note the parameter order puts space before padding, unlike the field declarations, so
        /// positional calls must follow this signature.
        /// </summary>
        public TableClass(int row, int col, float width, WidthStyle widthstyle,int space, int padding,int border)
        {
            this.row = row;
            this.col = col;
            this.width = width;
            this.widthStyle = widthstyle;
            this.space = space;
            this.padding = padding;
            this.border = border;
        }

    }
}
