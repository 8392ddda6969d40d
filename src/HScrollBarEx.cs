/*
 * Draws a skinned horizontal scroll bar from a left-arrow image, a right-arrow image and a thumb
 * image, and keeps an integer value in step with the thumb's pixel offset moThumbTop. Setting
 * Value converts the number into an offset; the range setters and resizing do this too. Arrow
 * clicks, the wheel and dragging work the other way: they move moThumbTop in pixels and convert it
 * back into value without going through the setter. Every path recomputes the same thumb width
 * from LargeChange, Maxinum and the track between the arrows. OnPaint takes the thumb position
 * only from moThumbTop, so each path that moves the thumb calls Invalidate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{	
	/// <summary>
	/// 水平滚动条
	/// </summary>
	[DefaultEvent("ValueChange")]

	public class HScrollBarEx : UserControl 
	{
		#region "设计属性"
		/// <summary>
		/// The three skin images are read from the resource assembly when the bar is created, and
		/// the constructor sizes the control from the arrow images; the setters below only swap the
		/// reference, without resizing or repainting.
		/// </summary>
		System.Drawing.Image leftArrowImage = global::AlvaLix.Resource.Properties.Resources.HScroll_Left;//向左按钮
		/// <summary>
		/// 向左按钮
		/// </summary>
		[Category("Skin"),DefaultValue(false),Description("向左按钮图片"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public Image LeftArrowImage
		{
			get{return leftArrowImage;}
			set{leftArrowImage=value;}
		}

		System.Drawing.Image rightArrowImage = global::AlvaLix.Resource.Properties.Resources.HScroll_Right;//向右按钮
		/// <summary>
		/// 向右按钮
		/// </summary>
		[Category("Skin"),DefaultValue(false),Description("向右按钮图片"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public Image RightArrowImage
		{
			get{return rightArrowImage;}
			set{rightArrowImage=value;}
		}
		/// <summary>
		/// The thumb image is drawn in three slices: 5 px at each side are copied at their own
		/// width and the part between is stretched, so the image needs to be wider than 10 px for
		/// the middle slice to have source pixels.
		/// </summary>
		System.Drawing.Image thumbImage = global::AlvaLix.Resource.Properties.Resources.HScroll_Middle;//滑块
		/// <summary>
		/// The three images the bar made from the resources: only these are its own to dispose.
		/// </summary>
		readonly Image[] resourceImages;
		
		/// <summary>
		/// 滑块图片
		/// </summary>
		[Category("Skin"),DefaultValue(false),Description("滑块图片"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public Image ThumbImage
		{
			get{return thumbImage;}
			set{thumbImage=value;}
		}
		
		System.Drawing.Color borderColor = Color.FromArgb(220,230,240);
		System.Drawing.Color channelColor = Color.FromArgb(235,243,246);
		/// <summary>
		/// 中间区域背景颜色
		/// </summary>
		[Category("Skin"),DefaultValue(false),Description("中间区域背景颜色"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public Color ChannelColor
		{
			get{return channelColor;}
			set{channelColor=value;}
		}
		
		/// <summary>
		/// 边框颜色
		/// </summary>
		[Category("Skin"),DefaultValue(false),Description("边框颜色"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public Color BorderColor
		{
			get{return borderColor;}
			set{borderColor=value;}
		}

		int minimum=0;
		/// <summary>
		/// 最小值
		/// </summary>
		[Category("Behavior"),DefaultValue(false),Description("最小值"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public int Mininum
		{
			get{return minimum;}
			// Reassigning Value to its current number only repositions the thumb for the new
			// range; the number is unchanged, so ValueChange does not fire.
			set{minimum=value;Value=this.value;}
		}

		int maximum=100;
		/// <summary>
		/// 最大值
		/// </summary>
		[Category("Behavior"),DefaultValue(false),Description("最大值"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public int Maxinum
		{
			get{return maximum;}
			set{maximum=value;Value=this.value;}
		}
		/// <summary>
		/// LargeChange sets the thumb width as a share of Maxinum, is subtracted from the range
		/// that value maps onto, and is the pixel step of one wheel event.
		/// </summary>
		int largeChange=1;
		/// <summary>
		/// 最大变化值
		/// </summary>
		[Category("Behavior"),DefaultValue(false),Description("最大变化值"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public int LargeChange
		{
			get{return largeChange;}
			set{largeChange=value;Value=this.value;}
		}
		int smallChange=1;
		/// <summary>
		/// 最小变化值
		/// </summary>
		[Category("Behavior"),DefaultValue(false),Description("最小变化值"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public int SmallChange
		{
			get{return smallChange;}
			// SmallChange is the pixel step of one arrow click; the thumb position does not depend
			// on it, so the setter only repaints.
			set{smallChange=value;Invalidate();}
		}

		int value=0;
		/// <summary>
		/// 当前滑块位置
		/// </summary>
		[Category("Behavior"),DefaultValue(false),Description("当前滑块位置"),Browsable(true),EditorBrowsable(EditorBrowsableState.Always)]
		public int Value
		{
			get{return value;}
			set
			{
				// The value is stored as given and counted from Mininum; the thumb offset is kept
				// on the track, and ValueChange follows a new value. Example: Width 200 and 16 px
				// arrows give a 168 px track and a 14 px thumb, so validWidth is 154. With Maxinum
				// 100 and LargeChange 1, dataRange is 99, and Value 50 puts the thumb at 50/99*154,
				// about 77.
				bool changed=this.value!=value;
				this.value=value;
				/*---------------计算滑块位置----------------*/
				int trackWidth=this.Width-leftArrowImage.Width-rightArrowImage.Width;//滑块活动区域宽度
				// For example, LargeChange 20 with Maxinum 100 on a 168 px track gives 33.6,
				// truncated to 33; the 14 px floor is checked last, so it wins even on a track
				// narrower than 14.
				float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
				int ithumbsize=(int)thumbsize;
				if(ithumbsize>trackWidth)
				{
					ithumbsize=trackWidth;
				}
				if(ithumbsize<14)
				{
					ithumbsize=14;
				}
				
				int validWidth=trackWidth-ithumbsize;
				int dataRange=Maxinum-Mininum-LargeChange;
				float offset=0;
				// With a zero range the offset stays 0 and the thumb sits at the left end.
				if(dataRange!=0)
				{
					offset=(float)(this.value-Mininum)/dataRange;
				}
				float thumbLeft=offset*validWidth;
				this.moThumbTop=Math.Max(0,Math.Min((int)thumbLeft,validWidth));
				Invalidate();
				// changed was taken before the store, so only a different number raises
				// ValueChange; Scroll is never raised from this setter.
				if(changed && ValueChange!=null)
				{
					ValueChange(this,new EventArgs());
				}
			}
		}
		#endregion

		#region "程序属性"

		public override bool AutoSize
		{
			get{return base.AutoSize;}
			set
			{
				base.AutoSize = value;
				// Turning AutoSize on snaps Height back to the left arrow's height; turning it off
				// leaves Height as it is.
				if(base.AutoSize)
				{
					this.Height=this.leftArrowImage.Height;
				}
			}
		}
		#endregion



		/// <summary>
		/// The thumb's left edge in pixels, measured from the right end of the left arrow and kept
		/// within 0..validWidth; painting and hit tests take the position only from here.
		/// </summary>
		protected int moThumbTop = 0;  
		/// <summary>
		/// Set by the first mouse move after a thumb press and cleared on mouse up; while it is
		/// set, every move raises both events.
		/// </summary>
		private bool moThumbDragging;
		private bool _MouseDown=false;//标志MouseDonw事件是否发生过
		/// <summary>
		/// MoveThumb subtracts this grip offset, so the thumb keeps the point where it was grabbed
		/// instead of jumping its left edge to the cursor.
		/// </summary>
		private int nClickPoint;//鼠标落点到滚动条的距离
		private System.ComponentModel.IContainer components;
		public event EventHandler Scroll ;
		public event EventHandler ValueChange;

		public HScrollBarEx()
		{
			InitializeComponent();
			// Taken right after the field initializers run, so later skin assignments do not
			// change which images Dispose frees.
			this.resourceImages=new Image[]{leftArrowImage,rightArrowImage,thumbImage};
			this.MouseDown+=new MouseEventHandler(this.HScrollBarEx_MouseDown);
			this.MouseUp+=new MouseEventHandler(this.HScrollBarEx_MouseUp);
			this.MouseMove+=new MouseEventHandler(this.HScrollBarEx_MouseMove);
			
			// User painting with double buffering keeps drags from flickering; ResizeRedraw
			// repaints the whole control on every size change.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.Height=this.leftArrowImage.Height;
			// Leaves room for both arrows and one thumb, using the thumb width computed for the
			// width the control has at this point.
			this.MinimumSize=new Size(leftArrowImage.Width+rightArrowImage.Width+this.GetThumbWidth(),leftArrowImage.Height);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Reassigning Value recomputes moThumbTop for the new track width; no event fires
			// because the number is unchanged.
			Value=this.value;
		}
		/// <summary>
		/// 获取滑块宽度
		/// </summary>
		/// <returns></returns>
		private int GetThumbWidth()
		{
			// The same thumb-width rule as the other methods; only the constructor calls it.
			int trackWidth=this.Width-(leftArrowImage.Width+rightArrowImage.Width);//滑块活动区域宽度
			float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
			int ithumbsize=(int)thumbsize;
			if(ithumbsize>trackWidth)
			{
				ithumbsize=trackWidth;
			}
			if(ithumbsize<14)
			{
				ithumbsize=14;
			}
			return ithumbsize;
		}
		#region 绘制控件界面
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			System.Drawing.Graphics g=e.Graphics;
			g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			
			// Arrow images keep their own width but are stretched to the control's height.
			g.DrawImage(leftArrowImage,0,0,leftArrowImage.Width,this.Height);
			
			Brush brushClientBg=new SolidBrush(channelColor);
			
			Pen penclientborder=new Pen(borderColor);
			
			//绘制区域-背景颜色
			g.FillRectangle(brushClientBg,
				new Rectangle(leftArrowImage.Width,0,
				this.Width-leftArrowImage.Width-rightArrowImage.Width-1,
				this.Height));
			
			//绘制区域-边框
			g.DrawLine(penclientborder,leftArrowImage.Width,0,
				this.Width-rightArrowImage.Width-1,0);
			
			// Only top and bottom border lines are drawn; no vertical line marks either end of the
			// track.
			g.DrawLine(penclientborder,leftArrowImage.Width,Height-1,Width-rightArrowImage.Width-1,Height-1);
			brushClientBg.Dispose();
			penclientborder.Dispose();
			
			
			
			//绘制滑块
			int trackWidth=this.Width-leftArrowImage.Width-rightArrowImage.Width;//滑块活动区域宽度
			float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
			int ithumbsize=(int)thumbsize;
			if(ithumbsize>trackWidth)
			{
				ithumbsize=trackWidth;
			}
			if(ithumbsize<14)
			{
				ithumbsize=14;
			}
			
			//滑块左边区域宽度
			int lthumbwidth=5;
			
			//滑块位置
			int thumbX=moThumbTop;
						
			// For example, moThumbTop 77 with a 16 px left arrow starts the thumb at x 93: the
			// left cap covers 93..98, the middle starts at 98 and the right cap follows it.
			thumbX+=leftArrowImage.Width;
			
			
			/*------------------绘制滑块------------------*/
			//左边区域
			g.DrawImage(thumbImage,
				new RectangleF(thumbX,0,lthumbwidth,this.Height),
				new Rectangle(0,0,lthumbwidth,thumbImage.Height),
				GraphicsUnit.Pixel);
			//中间区域
			thumbX+=lthumbwidth;
			// The middle slice is ithumbsize minus both caps wide, so at the 14 px floor only 4 px
			// are stretched.
			g.DrawImage(thumbImage,
				new RectangleF(thumbX,
				0,
				ithumbsize-2*lthumbwidth,
				this.Height),
				new Rectangle(lthumbwidth,0,thumbImage.Width-2*lthumbwidth,thumbImage.Height)
				,GraphicsUnit.Pixel);
			//右边区域
			thumbX+=ithumbsize-2*lthumbwidth;
			g.DrawImage(thumbImage,
				new RectangleF(thumbX,0,lthumbwidth,this.Height),
				new Rectangle(thumbImage.Width-lthumbwidth,0,lthumbwidth,thumbImage.Height),
				GraphicsUnit.Pixel);
			
			//绘制向右箭头
			g.DrawImage(rightArrowImage,
				this.Width-rightArrowImage.Width,0,
				rightArrowImage.Width,this.Height);
		}
		#endregion
		#region 鼠标事件
		/// <summary>
		/// 鼠标左键按下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HScrollBarEx_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The pointer is read from Control.MousePosition, not from e; the three hit tests run
			// independently, and no mouse button is checked.
			Point p=this.PointToClient(Control.MousePosition);
			System.Drawing.Rectangle rc;
			
			int trackWidth=this.Width-(leftArrowImage.Width+rightArrowImage.Width);//滑块活动区域宽度
			float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
			int ithumbsize=(int)thumbsize;
			if(ithumbsize>trackWidth)
			{
				ithumbsize=trackWidth;
			}
			if(ithumbsize<14)
			{
				ithumbsize=14;
			}
			//滑块位置
			int thumbX=moThumbTop;
			
			thumbX+=leftArrowImage.Width;
			
			// The hit rectangles start at y 1 and use the image heights, not the control height.
			rc=new Rectangle(new Point(thumbX,1),new Size(ithumbsize,thumbImage.Height));
			if(rc.Contains(p))
			{
				this.nClickPoint=p.X-thumbX;//鼠标落点到滚动条上水平距离
				_MouseDown=true;
			}
			// A left-arrow click moves moThumbTop by SmallChange pixels, stopping at 0, then maps
			// it back: with validWidth 154 and moThumbTop 77 the offset is 0.5, so Min 0, Max 100
			// and LargeChange 1 give 49.5, stored as 49.
			rc=new Rectangle(new Point(0,1),new Size(leftArrowImage.Width,leftArrowImage.Height));
			if(rc.Contains(p))
			{
				int dataRange=this.Maxinum-this.Mininum-this.LargeChange;
				int validWidth=trackWidth-ithumbsize;
				if(dataRange>0 && validWidth>0 )
				{
					if(moThumbTop-this.SmallChange<0)
					{
						moThumbTop=0;		
					}
					else
					{
						moThumbTop-=this.SmallChange;
					}
					float offset=(float)moThumbTop/validWidth;

					float newValue=Mininum+offset*(Maxinum-Mininum-LargeChange);
					// value is written directly, bypassing the setter, so both events fire even
					// when the thumb is already at the end and the number does not change.
					this.value=(int)newValue;
					if(ValueChange!=null)
					{
						ValueChange(this,new EventArgs());
					}
					if(Scroll!=null)
					{
						Scroll(this,new EventArgs());
					}
					this.Invalidate();
				}
			}
			// The right arrow's hit area starts where the track ends, at Width minus the right
			// arrow's width.
			rc=new Rectangle(new Point(trackWidth+leftArrowImage.Width,1),new Size(rightArrowImage.Width,rightArrowImage.Height));
			if(rc.Contains(p))
			{
				int dataRange=this.Maxinum-this.Mininum-this.LargeChange;
				int validWidth=trackWidth-ithumbsize;
				if(dataRange>0 && validWidth>0 )
				{
					// The stop is validWidth, where the offset is 1, so the highest value these
					// pixel paths produce is Maxinum minus LargeChange.
					if(moThumbTop+this.SmallChange>validWidth)
					{
						moThumbTop=validWidth;						
					}
					else
					{
						moThumbTop+=this.SmallChange;
					}
					float offset=(float)moThumbTop/validWidth;

					float newValue=Mininum+offset*(Maxinum-Mininum-LargeChange);
					this.value=(int)newValue;
					if(ValueChange!=null)
					{
						ValueChange(this,new EventArgs());
					}
					if(Scroll!=null)
					{
						Scroll(this,new EventArgs());
					}
					this.Invalidate();
				}
				
			}
			
		}
		/// <summary>
		/// 鼠标左键抬起
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HScrollBarEx_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Releasing the mouse ends both the press and the drag, so later moves do nothing
			// until the thumb is pressed again.
			_MouseDown=false;
			moThumbDragging=false;
		}

		/// <summary>
		/// 鼠标左键按下时移动
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HScrollBarEx_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// MoveThumb also requires _MouseDown, so a drag only moves the thumb while the press
			// is still active.
			if(_MouseDown)
			{
				moThumbDragging =true;
			}
			if(moThumbDragging)
			{
				MoveThumb(e.X);
			}
			// Both events fire on every mouse move of a drag, so handlers must tolerate
			// repeats with an unchanged Value.
			if(moThumbDragging && ValueChange!=null)
			{
				ValueChange(this,new EventArgs());
			}
			if(moThumbDragging && Scroll!=null)
			{
				Scroll(this,new EventArgs());
			}
		}
		#endregion
		
		/// <summary>
		/// 拖动滑块
		/// </summary>
		/// <param name="x"></param>
		private void MoveThumb(int x)
		{
			// The guard here uses maximum minus minimum, while the mapping below also subtracts
			// LargeChange.
			int dataRange=maximum-minimum;//待滚动长度
			int trackWidth=this.Width-(leftArrowImage.Width+rightArrowImage.Width);//滑块活动区域宽度
			float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
			int ithumbsize=(int)thumbsize;
			if(ithumbsize>trackWidth)
			{
				ithumbsize=trackWidth;
			}
			if(ithumbsize<14)
			{
				ithumbsize=14;
			}
			int validWidth=trackWidth-ithumbsize;//滑块活动区域有效大小

			if (_MouseDown && dataRange>0 && validWidth>0)
			{
				// The grip offset is removed from the pointer: x 120 with a 16 px arrow and
				// nClickPoint 7 puts the thumb's left edge at 97.
				int thumbLeft=(x-(leftArrowImage.Width+nClickPoint));
				if( thumbLeft < 0)
				{
					moThumbTop = 0;
				}
				else if( thumbLeft >validWidth)
				{
					moThumbTop = validWidth;
				}
				else
				{
					moThumbTop=thumbLeft;
				}
				float offset=(float)moThumbTop/validWidth;
				float newValue=Mininum+offset*(Maxinum-Mininum-this.LargeChange);
				this.value=(int)newValue;
				// Application.DoEvents processes queued window messages here, which can run these
				// mouse handlers again in the middle of a drag.
				System.Windows.Forms.Application.DoEvents();
				this.Invalidate();
			}
		}
		/// <summary>
		/// 滚动条滚轮事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int iScrollTotal;
			// Turning the wheel down (negative Delta) moves the thumb right by LargeChange pixels
			// and turning it up moves it left; the size of Delta is ignored, so each event is one
			// step.
			iScrollTotal=e.Delta < 0? LargeChange:(-1 *LargeChange);
			
			int trackWidth=this.Width-(leftArrowImage.Width+rightArrowImage.Width);//滑块活动区域宽度
			float thumbsize=((float)LargeChange/Maxinum)*trackWidth;//滑块宽度
			int ithumbsize=(int)thumbsize;
			if(ithumbsize>trackWidth)
			{
				ithumbsize=trackWidth;
			}
			if(ithumbsize<14)
			{
				ithumbsize=14;
			}
			
			int dataRange=Maxinum-Mininum-LargeChange;
			
			int validWidth =trackWidth-ithumbsize;
			if(dataRange>0 && validWidth>0)
			{

				// The pixel step is clamped to 0..validWidth before it is mapped back to value in
				// the same way as an arrow click.
				if(moThumbTop+ iScrollTotal > validWidth )
				{
					moThumbTop=validWidth;						
				}
				else if(moThumbTop+ iScrollTotal <0)
				{
					moThumbTop=0;	
				}
				else
				{
					moThumbTop+=iScrollTotal;
				}
				float offset=(float)moThumbTop/validWidth;
				float newValue=Mininum+offset*(Maxinum-Mininum-LargeChange);
				this.value=(int)newValue;
				if(ValueChange!=null)
				{
					ValueChange(this,new EventArgs());
				}
				if(Scroll!=null)
				{
					Scroll(this,new EventArgs());
				}
				Invalidate();
			}
		}

		/// <summary>
		/// 释放控件
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Only the bar's own resource images are disposed, and only on Dispose(); an image
				// assigned through the skin properties stays its owner's and may be shared.
				foreach(Image image in resourceImages)
					image.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the container that Dispose frees.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

	}
}
