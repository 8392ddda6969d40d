/*
 * Shows one notification row made of an icon, a link-style message label and a count label such as
 * "(3)". A click on the row or on any child becomes a single ItemClick event whose sender is the
 * row. Hovering over a child is forwarded as the row's own mouse enter and leave, so the row
 * reacts as one surface.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl.Notifier
{
	/// <summary>
	/// MsgItemControl 的摘要说明。
	/// </summary>
	public class MsgItemControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private LinkLabelEx lbMsg;
		private System.Windows.Forms.Label lbCount;

		public event EventHandler ItemClick;
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				// Pushes the colour to both labels, replacing the blue they get from
				// InitializeComponent.
				base.ForeColor = value;
				this.lbCount.ForeColor = value;
				this.lbMsg.ForeColor = value;
			}
		}
		public MsgItemControl()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
			this.Click+=new EventHandler(this.MsgItemControl_Click);
			pictureBox1.Click+=new EventHandler(MsgItemControl_Click);
			lbMsg.Click+=new EventHandler(MsgItemControl_Click);
			lbCount.Click +=new EventHandler(MsgItemControl_Click);
			// Moving between children raises the row's leave and enter in turn, because each child
			// forwards its own hover events.
			pictureBox1.MouseEnter +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseEnter(EventArgs.Empty);});
			pictureBox1.MouseLeave +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseLeave(EventArgs.Empty);});
			lbMsg.MouseEnter +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseEnter(EventArgs.Empty);});
			lbMsg.MouseLeave +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseLeave(EventArgs.Empty);});
			lbCount.MouseEnter +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseEnter(EventArgs.Empty);});
			lbCount.MouseLeave +=new EventHandler(delegate(object a,EventArgs b){this.OnMouseLeave(EventArgs.Empty);});
		}

		/// <summary>
		/// 单击事件，触发ItemClick事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MsgItemControl_Click(object sender, System.EventArgs e)
		{
			// The sender is always the row, never the child that was clicked.
			if(ItemClick!=null)
				ItemClick(this,System.EventArgs.Empty);
		}
		/// <summary>
		/// 提示消息
		/// </summary>
		/// <param name="image">提示图标</param>
		/// <param name="msg">具体提示信息</param>
		/// <param name="count">消息数量</param>
		public MsgItemControl(Image image,string msg,int count):this()
		{
			// Disposes any image already in the picture box before it takes the caller's image.
			if(this.pictureBox1.Image!=null)
			{
				pictureBox1.Image.Dispose();
			}
			this.pictureBox1.Image=image;
			this.lbCount.Text="("+count.ToString()+")";
			// Widens the message label to end at the count label's left edge; with the designer
			// positions that is 158 - 25 = 133 px.
			this.lbMsg.Size=new Size(lbCount.Location.X-lbMsg.Location.X,lbMsg.Height);
			this.lbMsg.Text=msg;
			this.Refresh();
		}
		#region 组件设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lbCount = new System.Windows.Forms.Label();
			this.lbMsg = new LinkLabelEx();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(3, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lbCount
			// 
			this.lbCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbCount.AutoSize = true;
			this.lbCount.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(1)), ((System.Byte)(91)), ((System.Byte)(171)));
			this.lbCount.Location = new System.Drawing.Point(158, 3);
			this.lbCount.Margin = new System.Windows.Forms.Padding(0);
			this.lbCount.Name = "lbCount";
			this.lbCount.Size = new System.Drawing.Size(29, 12);
			this.lbCount.TabIndex = 2;
			this.lbCount.Text = "(10)";
			// 
			// lbMsg
			// 
			this.lbMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbMsg.BackColor = System.Drawing.Color.Transparent;
			this.lbMsg.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(1)), ((System.Byte)(91)), ((System.Byte)(171)));
			this.lbMsg.Location = new System.Drawing.Point(25, 3);
			this.lbMsg.Name = "lbMsg";
			this.lbMsg.ShowUnderline = true;
			this.lbMsg.Size = new System.Drawing.Size(133, 14);
			this.lbMsg.TabIndex = 1;
			this.lbMsg.Text = "linkLabelEx111111";
			// 
			// MsgItemControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbCount);
			this.Controls.Add(this.lbMsg);
			this.Controls.Add(this.pictureBox1);
			this.Name = "MsgItemControl";
			this.Size = new System.Drawing.Size(190, 20);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
