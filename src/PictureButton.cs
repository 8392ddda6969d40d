/*
 * Draws a button's Image with hover and press feedback. Mouse overrides record a State and call
 * Invalidate, and OnPaint reads it to paint a light fill on hover, a blue border on hover or
 * press, and then the stretched image. Without an image, or when disabled, standard Button drawing
 * is used.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlvaLix.WinFormControl
{
	/// <summary>
	/// 功能描述: 绘制图片的按钮控件
	/// </summary>
	public class PictureButton : Button
	{
		/// <summary>
		/// 状态类型
		/// </summary>
		public enum State
		{
			Normal=0x01,//正常
			MouseOver=0x02, //鼠标移入
			MouseDown=0x03, //鼠标按下
			Disable=0x04, //禁用
			Default=0x05, //默认
		}

		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing)
		{
		   if (disposing && (components != null))
		   {
				components.Dispose();
		   }
		   base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		   this.components = new System.ComponentModel.Container();
		}	

		/// <summary>
		/// Read by OnPaint; starts as Normal so a new button paints without highlight.
		/// </summary>
		private State state = State.Normal; //状态变量
		public PictureButton()
		{
		   InitializeComponent();
		}
	  
		//当鼠标进入控件的客户区时触发
		protected override void OnMouseEnter(EventArgs e)
		{
			this.state = State.MouseOver; //设置状态为 MouseOver
			this.Invalidate(); ////触发OnPaint的执行并绘制焦点状态下的控件．
			base.OnMouseEnter(e);
		}
		//光标离开控件时触发
		protected override void OnMouseLeave(EventArgs e)
		{
			this.state = State.Normal; //设置状态为 Normal
			this.Invalidate(); //触发OnPaint的执行并绘制正常状态下的控件．
			base.OnMouseLeave(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{//鼠标按下触发事件，由于按钮只支持左键,按下后变想为MouseDown状态
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
			{
				return;
			}
			this.state = State.MouseDown; 
			this.Invalidate();
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{//鼠标抬起事件，由于按钮只支持左键，左键抬起后恢复为正常状态
			// After a left release the state is Normal even if the pointer is still inside, so the
			// hover fill stays off until the next MouseEnter.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				this.state = State.Normal;
			}
			this.Invalidate();
			base.OnMouseUp(e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{//重绘控件,重绘背景
			if (base.Image == null|| !base.Enabled)//如果未指定背景图片或控件处于非激活状态，则采用正常绘制
			{
				base.OnPaint(e);
				return;
			}
			// The base paint is skipped on this path, so the background must be painted here
			// first.
			InvokePaintBackground(this, new PaintEventArgs(e.Graphics, ClientRectangle));
						
			try
			{
				Rectangle cr = ClientRectangle;//获得客户区域矩形
				if (state == State.MouseDown || state == State.MouseOver)
				{//重绘控件为鼠标经过和鼠标按下状态时
					if (state == State.MouseOver)
					{//设置背景色为194,224,255
						using (Brush b = new SolidBrush(Color.FromArgb(194, 224, 255)))
						{
							e.Graphics.FillRectangle(b, base.ClientRectangle);
						}
					}
					using (Pen p = new Pen(Color.FromArgb(51, 153, 255)))
					{//绘制外边框线条：51,153,255颜色的实线
						// DrawRectangle puts the right and bottom edges one pixel past the
						// rectangle, so shrinking keeps the border visible.
						cr.Inflate(-1, -1);
						e.Graphics.DrawRectangle(p, cr);
					}
				}
				if (base.Image != null)
				{//有前景图标时，绘制背景图片
					// On a 100x40 hovered button, cr goes 100x40, then 98x38, then 96x36; when
					// Normal, only 98x38.
					cr.Inflate(-1, -1);
					e.Graphics.DrawImage(base.Image, cr, new Rectangle(Point.Empty,base.Image.Size),GraphicsUnit.Pixel); //把图片画到指定位置
				}
			}
			catch
			{
				return;
			}
		}
	}
}
