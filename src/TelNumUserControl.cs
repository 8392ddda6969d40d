/*
 * Shows a telephone number as two NumberTextBox fields, an area code and a number, with a dash
 * label between them. Reading Text rebuilds the combined string from the trimmed boxes each time
 * it is read. Setting Text splits the given string at its first dash and writes the parts into the
 * boxes, so the boxes hold the current value rather than the stored fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    public class TelNumUserControl : UserControl
    {
        private const string SEPARATOR_SYMBOL = "-";
        private System.ComponentModel.IContainer components;
        private NumberTextBox areaCodeTextBox;
        private Label label1;
        private NumberTextBox numberTextBox;
        private string areaCode = string.Empty;
        private string number = string.Empty;
        private string telephoneNumber = string.Empty;

        public TelNumUserControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer Code
        private void InitializeComponent()
        {
            this.areaCodeTextBox = new AlvaLix.WinFormControl.NumberTextBox();
            this.label1 = new Label();
            this.numberTextBox = new AlvaLix.WinFormControl.NumberTextBox();
            this.SuspendLayout();
            // 
            // areaCodeTextBox
            // 
            this.areaCodeTextBox.Location = new System.Drawing.Point(0, 0);
            this.areaCodeTextBox.Name = "areaCodeTextBox";
            this.areaCodeTextBox.Size = new System.Drawing.Size(55, 21);
            this.areaCodeTextBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "-";
            // 
            // numberTextBox
            // 
            this.numberTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
                        | AnchorStyles.Left)));
            this.numberTextBox.Location = new System.Drawing.Point(73, 0);
            this.numberTextBox.Name = "numberTextBox";
            this.numberTextBox.Size = new System.Drawing.Size(124, 21);
            this.numberTextBox.TabIndex = 1;
            // 
            // TelNumUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numberTextBox);
            this.Controls.Add(this.areaCodeTextBox);
            this.Name = "TelNumUserControl";
            this.Size = new System.Drawing.Size(197, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public override string Text
        {
            get
            {
                // A blank area code yields only the number with no dash, so an area of " " and a
                // number of "5551234" give "5551234".
                if (areaCodeTextBox.Text.Trim().Length > 0)
                {
                    this.telephoneNumber = areaCodeTextBox.Text.Trim() + SEPARATOR_SYMBOL + numberTextBox.Text.Trim();
                }
                else
                {
                    this.telephoneNumber = numberTextBox.Text.Trim();
                }

                return telephoneNumber;
            }
            set
            {
                // Compares against what the boxes hold now, typed edits included.
                if (this.Text == value) return;
                telephoneNumber = value;
                // Setting null leaves both boxes unchanged, because SetAreaCodeAndNumber skips a
                // null value.
                SetAreaCodeAndNumber();
            }
        }

        public int TextLength
        {
            // Counts the recombined string, so the dash is included whenever an area code is
            // present.
            get { return this.Text.Length; }
        }

        private bool readOnly = false;
        /// <summary>
        /// Sets both inner boxes together, and the getter returns the last value assigned here.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }

            set
            {
                readOnly = value;
                areaCodeTextBox.ReadOnly = value;
                numberTextBox.ReadOnly = value;
            }
        }

        /// <summary>
        /// 设置区号和号码
        /// </summary>
        private void SetAreaCodeAndNumber()
        {
            // An empty value clears both boxes.
            if (telephoneNumber != null)
            {
                int index = telephoneNumber.IndexOf(SEPARATOR_SYMBOL);
                // The split is at the first dash only, so "010-1234-5" gives an area of "010" and
                // a number of "1234-5". A leading dash at index 0, or no dash at all, puts the
                // whole string into the number box.
                if (index > 0)
                {
                    areaCode = telephoneNumber.Substring(0, index);
                    number = telephoneNumber.Substring(index + 1);
                }
                else
                {
                    areaCode = string.Empty;
                    number = telephoneNumber;
                }

                areaCodeTextBox.Text = areaCode;
                numberTextBox.Text = number;
            }
        }
    }
}
