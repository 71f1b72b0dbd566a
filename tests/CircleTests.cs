/*
 * Checks the commented circle window by what it does. Each test opens the window after
 * Ui.ClearRegistry, takes the circle and its two comments, and Dispose calls Ui.CloseAll.
 * Positions are checked with polar helpers around the current center, and drawing is checked by
 * painting into bitmaps and sampling pixels. The tests show that left drags move or resize the
 * circle, right drags turn it, and the comments move, turn and hide apart from it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class CircleTests : IDisposable
	{
		const MouseButtons L = MouseButtons.Left, R = MouseButtons.Right;
		Form_CircleWithComments form;
		CircleCommented circle;
		CommentToCircle c0, c1;

		public CircleTests() {
			Ui.ClearRegistry();
			form = Ui.Open<Form_CircleWithComments>("btnCircle");
			circle = Ui.Get<CircleCommented>(form, "circle");
			c0 = circle.Comments[0];
			c1 = circle.Comments[1];
		}
		public void Dispose() { Ui.CloseAll(); }

		/// <summary>
		/// Returns the point dist pixels from the current center at deg degrees, converted to
		/// radians. Because it reads the center each time, it follows the circle after a move. For
		/// example, At(0, 180) lies on the border while the radius is 180.
		/// </summary>
		PointF At(double deg, double dist) {
			return Auxi_Geometry.PointToPoint(circle.Center, deg * Math.PI / 180, dist);
		}
		double Dist(CommentToCircle c) { return Auxi_Geometry.Distance(circle.Center, c.Location); }
		double Deg(CommentToCircle c) { return Auxi_Geometry.Line_Angle(circle.Center, c.Location) * 180 / Math.PI; }
		/// <summary>
		/// Invokes the protected Control.OnPaint by reflection. The method is virtual, so the
		/// form's own painting runs into a bitmap the size of the client area. The caller must
		/// dispose the bitmap.
		/// </summary>
		Bitmap Paint() {
			Bitmap bmp = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bmp)) {
				typeof(Control).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(form, new object [] { new PaintEventArgs(g, form.ClientRectangle) });
			}
			return bmp;
		}
		/// <summary>
		/// Returns true on the first exact ARGB match inside rc. An empty rectangle gives false.
		/// </summary>
		static bool Has(Bitmap bmp, Rectangle rc, Color clr) {
			for (int x = rc.Left; x < rc.Right; x++) {
				for (int y = rc.Top; y < rc.Bottom; y++) {
					if (bmp.GetPixel(x, y).ToArgb() == clr.ToArgb()) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Draws only the sectors and samples each one at half radius, in the middle of its angle.
		/// The values sum to 61, so each value v takes 360 * v / 61 degrees. The variable a
		/// advances half a sector before sampling and half after, so with turnDeg 0 the first
		/// sample falls at 35.4 degrees, the middle of a 70.8 degree sector.
		/// </summary>
		int [] Sectors(double turnDeg) {
			double [] vals = { 12, 6, 4, 1, 5, 7, 3, 6.5, 2.8, 10, 3.7 };
			double a = turnDeg;
			using (Bitmap bmp = new Bitmap(800, 800)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					((Circle_SimpleCover) circle).Draw(g);
				}
				return vals.Select(v => {
					a += 180 * v / vals.Sum();
					Point pt = Point.Round(At(a, circle.Radius / 2));
					a += 180 * v / vals.Sum();
					return bmp.GetPixel(pt.X, pt.Y).ToArgb();
				}).ToArray();
			}
		}

		[Fact]
		public void CircleDrawsSectorsMovesWithCommentsResizesAndTurns() {
			// Gives one expected color per sector: i = 0 yields (255, 255, 0) and i = 10 yields
			// (238, 130, 238).
			int [] clrs = Enumerable.Range(0, 11).Select(i => Color.FromArgb((int) Math.Round(255 - 1.7 * i),
				(int) Math.Round(255 - 12.5 * i), (int) Math.Round(23.8 * i)).ToArgb()).ToArray();
			Assert.Equal(clrs, Sectors(0));

			PointF ctr = circle.Center, p0 = c0.Location, p1 = c1.Location;
			Ui.Drag(form, L, ctr, ctr + new Size(-40, 20));
			Assert.Equal(ctr + new Size(-40, 20), circle.Center);
			Assert.Equal(p0 + new Size(-40, 20), c0.Location);
			Assert.Equal(p1 + new Size(-40, 20), c1.Location);

			// A press exactly on the border resizes the circle instead of moving it, and the
			// radius comment's text follows the new value.
			Ui.Drag(form, L, At(0, 180), At(0, 220));
			Assert.Equal(220, circle.Radius);
			Assert.Equal("R = 220", c1.Text);

			p0 = c0.Location;
			p1 = c1.Location;
			// A 90 degree turn shifts the same colors 90 degrees round, while both comments keep
			// their places.
			Ui.Drag(form, R, At(45, 100), At(135, 100));
			Assert.Equal(clrs, Sectors(90));
			Assert.Equal(new [] { p0, p1 }, new [] { c0.Location, c1.Location });
		}

		[Fact]
		public void CommentsKeepTheirPlaceAndMoveAndTurnAlone() {
			Ui.Drag(form, L, At(0, 180), At(0, 220));
			// After the radius grows from 180 to 220, the first comment stays at 0.8 of the radius
			// (176 pixels), and the second stays 30 pixels beyond the border.
			Assert.Equal(0.8 * 220, Dist(c0), 2);
			Assert.Equal(150, Deg(c0), 1);
			Assert.Equal(220 + 30, Dist(c1), 2);
			Assert.Equal(20, Deg(c1), 1);

			PointF ctr = circle.Center, p0 = c0.Location, p1 = c1.Location;
			Ui.Drag(form, L, p0, p0 + new Size(0, -30));
			Assert.Equal(p0 + new Size(0, -30), c0.Location);
			Assert.Equal("coef = " + (Dist(c0) / 220).ToString("F2"), c0.Text);
			// A right drag around the second comment turns it about a quarter turn and leaves the
			// circle and the first comment untouched.
			Ui.Drag(form, R, p1 + new Size(15, 0), p1 + new Size(0, -15));
			Assert.Equal(Math.PI / 2, Ui.Get<double>(c1, "m_angle"), 0.1);
			Assert.Equal(0, Ui.Get<double>(c0, "m_angle"));
			Assert.Equal(new [] { ctr, p1 }, new [] { circle.Center, c1.Location });
			using (Bitmap bmp = Paint()) {
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel((int) c0.Location.X, (int) c0.Location.Y).ToArgb());
			}
		}

		[Fact]
		public void MenusHideAndUnveilComments() {
			Mover mover = Ui.Get<Mover>(form, "mover");
			Rectangle rc = c0.RectAround;
			Assert.True(Has(Paint(), rc, Color.Blue));
			Ui.Click(form, R, c0.Location);
			Assert.Same(Ui.Get<ContextMenuStrip>(form, "menuOnComment"), form.ContextMenuStrip);
			Ui.Get<ToolStripMenuItem>(form, "miHideComment").PerformClick();
			Assert.False(c0.Visible);
			// Once the first comment is hidden, its location lies inside the circle, so the circle
			// is caught there instead.
			Assert.Same(circle, Ui.Caught(mover, Point.Round(c0.Location)));
			Assert.False(Has(Paint(), rc, Color.Blue));

			ToolStripMenuItem hide = Ui.Get<ToolStripMenuItem>(form, "miHideComments"),
				unveil = Ui.Get<ToolStripMenuItem>(form, "miUnveilComments");
			// Right-clicks the center and checks which of hide-all and unveil-all are enabled.
			// Both are enabled with one comment hidden, only unveil after hiding all, and only
			// hide after unveiling.
			Action<bool, bool> menu = (h, u) => {
				Ui.Click(form, R, circle.Center);
				Assert.Same(Ui.Get<ContextMenuStrip>(form, "menuOnCircle"), form.ContextMenuStrip);
				Assert.Equal(new [] { h, u }, new [] { hide.Enabled, unveil.Enabled });
			};
			menu(true, true);
			hide.PerformClick();
			Assert.Equal(0, circle.CommentsVisibleNumber);
			Assert.Null(Ui.Caught(mover, Point.Round(c1.Location)));
			menu(false, true);
			unveil.PerformClick();
			Assert.Same(c0, Ui.Caught(mover, Point.Round(c0.Location)));
			Assert.Same(c1, Ui.Caught(mover, Point.Round(c1.Location)));
			Assert.True(Has(Paint(), rc, Color.Blue));
			menu(true, false);
		}

		[Fact]
		public void BorderRingIsCaughtBeforeTheInsideAndRadiusHasAMinimum() {
			PointF ctr = circle.Center;
			// A press 6 pixels inside the 180 border still moves the whole circle. The next press,
			// 2 pixels inside, grabs the border ring instead.
			Ui.Drag(form, L, At(0, 174), At(0, 184));
			Assert.Equal(ctr + new Size(10, 0), circle.Center);
			Assert.Equal(180, circle.Radius);

			Ui.Drag(form, L, At(0, 178), At(0, 188));
			Assert.Equal(190, circle.Radius, 3);
			// Asking for radius zero stops at radMin, and the radius comment shows that value.
			Ui.Drag(form, L, At(0, 190), circle.Center);
			Assert.Equal(Ui.Get<int>(circle, "radMin"), circle.Radius);
			Assert.Equal("R = " + Ui.Get<int>(circle, "radMin"), c1.Text);
		}

		[Fact]
		public void CommentCoefficientCrossesTheBorderBothWays() {
			// Outside the border the coefficient is the distance beyond it, about 40 for 220
			// against 180, shown as a whole number. Inside, the coefficient is the ratio, 90 / 180
			// = 0.5, shown with two decimals.
			Ui.Drag(form, L, c0.Location, At(150, 220));
			Assert.Equal(Dist(c0) - 180, c0.PositionCoefficient, 3);
			Assert.InRange(c0.PositionCoefficient, 39, 41);
			Assert.Equal("coef = " + c0.PositionCoefficient.ToString("F0"), c0.Text);

			Ui.Drag(form, L, c0.Location, At(150, 90));
			Assert.Equal(Dist(c0) / 180, c0.PositionCoefficient, 3);
			Assert.InRange(c0.PositionCoefficient, 0.49, 0.51);
			Assert.Equal("coef = " + c0.PositionCoefficient.ToString("F2"), c0.Text);
		}
	}
}
