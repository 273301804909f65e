/*
 * Draws a slider by hand: three gradient bars and a tracker rectangle whose left edge sits
 * barValue pixels right of clientHeight/8. Mouse handlers change barValue and call Invalidate, and
 * OnPaint redraws from clientHeight and clientWidth, which the constructor and SizeChanged cache
 * from the client area. A press inside the painted tracker starts a drag that shifts barValue by
 * the pointer's X change, and a click jumps barValue to the pointer X.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace SetFormOpacity
{
	public class TrackBar : UserControl
	{

		/// <summary>
		/// Tracker offset in pixels; the mouse handlers keep it in 0..clientWidth - clientHeight/2,
		/// but the public setter does not check the range.
		/// </summary>
		private int  barValue;
		private int  maxBarValue;
		private Color darker1 = Color.FromArgb (11, 32, 160);
		private Color lighter1 = Color.FromArgb (221, 210, 227);
		private Color darker2 = Color.FromArgb (203, 83, 247);
		private Color lighter2 = Color.FromArgb (238, 227, 242);
		private Color dark = Color.FromArgb (0, 20, 255);
		/// <summary>
		/// True from a press on the tracker until the next MouseClick; MouseMove drags only while
		/// it is set.
		/// </summary>
		private bool tracing;
		/// <summary>
		/// Top-left of the tracker as last painted, so MouseDown hit-tests what the user sees.
		/// </summary>
		private Point lUpPoint;
		private Point dragAnchor;
		private Color trackerColor1, trackerColor2;
		public int clientHeight;
		private int clientWidth;

		private System.ComponentModel.IContainer components;


		public TrackBar ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent ();

			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TrackBar";
			this.Size = new System.Drawing.Size (100, 38);
			this.ResumeLayout (false);
			trackerColor1 = darker1;
			trackerColor2 = lighter1;
			clientHeight = this.ClientRectangle.Height;
			clientWidth = this.ClientRectangle.Width;
			// This is the same upper bound the mouse handlers test against; a 100 by 38 client
			// area gives 100 - 38/2 = 81.
			maxBarValue = clientWidth - clientHeight / 2;

		}

		public int BarValue {
			get {
				return barValue;
			}
			set {
				// There is no clamping or repaint here, so callers outside the handlers must keep
				// the range and call Invalidate themselves.
				barValue = value;
			}
		}

		public int MaxBarValue {
			get {
				return maxBarValue;
			}
		}

		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint (e);
			Pen p = new Pen (Color.Black, 2f);
			Graphics g = e.Graphics;

			//Bar1
			Rectangle rBar1 = new Rectangle (0, clientHeight / 4,
				                  clientWidth, clientHeight / 2);

			// With a client height of 38, integer division puts rBar1 at y 9 with height 19, rBar2
			// at x 4, y 14, height 4, and rBar3 at y 19, height 4. Heights under 8 leave rBar2 and
			// rBar3 zero high, and LinearGradientBrush throws on an empty rectangle.
			LinearGradientBrush lgBrush1 =
				new LinearGradientBrush (rBar1, darker1, lighter1,
					LinearGradientMode.Vertical);  
				
			g.FillRectangle (lgBrush1, rBar1);
			g.DrawRectangle (p, rBar1);

			//Bar2
			Rectangle rBar2 = new Rectangle (clientHeight / 8, 3 * clientHeight / 8,
				                  clientWidth - clientHeight / 4, clientHeight / 8);

			LinearGradientBrush lgBrush2 =
				new LinearGradientBrush (rBar2, lighter1, darker1, 
					LinearGradientMode.Vertical);

			g.FillRectangle (lgBrush2, rBar2);
			g.DrawRectangle (p, rBar2);

			//Bar3
			Rectangle rBar3 = new Rectangle (clientHeight / 8, clientHeight / 2,
				                  clientWidth - clientHeight / 4, clientHeight / 8);

			LinearGradientBrush lgBrush3 =
				new LinearGradientBrush (rBar3, darker1, lighter1,
					LinearGradientMode.Vertical);

			g.FillRectangle (lgBrush3, rBar3);
			g.DrawRectangle (p, rBar3);

			lgBrush1.Dispose ();
			lgBrush2.Dispose ();
			lgBrush3.Dispose ();
			p.Dispose ();

			lUpPoint = new Point (clientHeight / 8 + barValue, clientHeight / 6);
			DrawTracker (g, BarValue);




		}


		private void DrawTracker (Graphics g, int nValue)
		{
			//Tracker
			Point p1 = new Point (10, 10);
			Point p2 = new Point (24, 10);
			Point p3 = new Point (17, 17);
			Point[] pts = { p1, p2, p3 };

			Rectangle rTracker = new Rectangle (clientHeight / 8 + nValue, clientHeight / 6,
				                     clientHeight / 4, 2 * clientHeight / 3);

			LinearGradientBrush lgBrush4 =
				new LinearGradientBrush (rTracker, trackerColor1, trackerColor2,
					LinearGradientMode.Vertical);

			Pen p = new Pen (Color.Black, 2f);

			g.FillPolygon (lgBrush4, pts);
			g.FillRectangle (lgBrush4, rTracker);
			g.DrawRectangle (p, rTracker);

			lgBrush4.Dispose ();
			p.Dispose ();
		}

		/// <summary>
		/// Windows Forms also raises MouseClick on the release that ends a drag, so this handler
		/// ends every drag and restores the idle colors. It then moves barValue to the release X,
		/// but only when that X is in range.
		/// </summary>
		private void TrackBar_MouseClick (object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Default;
			trackerColor1 = darker1;
			trackerColor2 = lighter1;
			tracing = false;

			Point p = e.Location;

			int x = p.X;
			if (x >= 0 && x <= clientWidth - clientHeight / 2) {
				BarValue = p.X;
                
			}

			this.Invalidate ();



		}

		private void TrackBar_MouseDown (object sender, MouseEventArgs e)
		{
			dragAnchor = e.Location;
			Rectangle trackerNow = new Rectangle (lUpPoint.X, lUpPoint.Y,
				                       clientHeight / 4, 2 * clientHeight / 3);

			if (trackerNow.Contains (e.Location)) {
				this.Cursor = Cursors.Hand;
				trackerColor1 = darker2;
				trackerColor2 = lighter2;
				tracing = true;

				this.Invalidate ();
			}
		}

		private void TrackBar_MouseMove (object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && tracing) {
				Point p = e.Location;
				// Example: barValue 70, anchor 80 and pointer 95 give 85, which exceeds 81 for a
				// 100 by 38 control, so the step is rejected and the anchor stays at 80 until the
				// pointer comes back into range.
				int x = BarValue + (p.X - dragAnchor.X);
				if (x >= 0 && x <= clientWidth - clientHeight / 2) {
					BarValue += p.X - dragAnchor.X;
					dragAnchor.X = p.X;

				}
				this.Invalidate ();

			}

		}

		private void TrackBar_MouseLeave (object sender, EventArgs e)
		{
			trackerColor1 = darker1;
			trackerColor2 = lighter1;
			this.Invalidate ();
		}


		private void TrackBar_SizeChanged (object sender, EventArgs e)
		{
			clientHeight = this.ClientRectangle.Height;
			clientWidth = this.ClientRectangle.Width;
			maxBarValue = clientWidth - clientHeight / 2;


		}

		private void TrackBar_Load (object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			this.SuspendLayout ();
			// 
			// TrackBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// Double buffering keeps each Invalidate-driven repaint from flickering.
			this.DoubleBuffered = true;
			this.Name = "TrackBar";
			this.Size = new System.Drawing.Size (130, 38);
			this.Load += new System.EventHandler (this.TrackBar_Load);
			this.MouseLeave += new System.EventHandler (this.TrackBar_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler (this.TrackBar_MouseMove);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler (this.TrackBar_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler (this.TrackBar_MouseDown);
			this.SizeChanged += new System.EventHandler (this.TrackBar_SizeChanged);
			this.ResumeLayout (false);

		}
	}
}
