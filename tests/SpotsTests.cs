/*
 * Tests the spots window. Dragging a spot carries its comment and recalculates the dependent
 * comments, comments drag and turn alone, and a right click tunes a spot through a copy. Other
 * tests show which object is caught where objects overlap, that a right press counts as a click
 * only within 3 pixels, and that spot radii are clamped. Each test opens the window after
 * Ui.ClearRegistry.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class SpotsTests : IDisposable
	{
		const MouseButtons L = MouseButtons.Left, R = MouseButtons.Right;
		Form_SpotsCommented f;

		public SpotsTests() {
			Ui.ClearRegistry();
			f = Ui.Open<Form_SpotsCommented>("btnSpots");
		}
		public void Dispose() { Ui.CloseAll(); }

		SpotCommented S(string name) { return Ui.Get<SpotCommented>(f, name); }
		/// <summary>
		/// Treats two points as equal within 0.01 pixels, and the failure message shows both.
		/// </summary>
		static void Near(PointF expected, PointF actual) { Assert.True(Auxi_Geometry.Distance(expected, actual) < 0.01, expected + " " + actual); }
		/// <summary>
		/// Checks that s's comment lies on the ray from the other spot through s (angles compared
		/// to three decimals) and farther from s than its radius.
		/// </summary>
		static void Outside(SpotCommented s, SpotCommented other) {
			Assert.Equal(Auxi_Geometry.Line_Angle(other.Center, s.Center), Auxi_Geometry.Line_Angle(s.Center, s.CommentLocation), 3);
			Assert.True(Auxi_Geometry.Distance(s.Center, s.CommentLocation) > s.Radius);
		}
		/// <summary>
		/// Passes Ui.WhenShown a callback that records the tuning form, applies change to it and
		/// presses OK, then right-clicks the spot. The result stays null unless the callback ran.
		/// </summary>
		Form_Tuning_SpotCommented Tune(SpotCommented s, Action<Form_Tuning_SpotCommented> change) {
			Form_Tuning_SpotCommented t = null;
			Ui.WhenShown<Form_Tuning_SpotCommented>(x => {
				t = x;
				change(x);
				Ui.Get<Button>(x, "btnOK").PerformClick();
			});
			Ui.Click(f, R, s.Center);
			return t;
		}
		static void ClickAuto(Form_Tuning_SpotCommented t) { Ui.Call(Ui.Get<CheckBox>(t, "checkboxAutomaticPlacement"), "OnClick", EventArgs.Empty); }

		[Fact]
		public void DraggingSpotsCarriesTheirCommentsAndReplacesTheDependentOnes() {
			SpotCommented c = S("spotCoordinates"), d = S("spotDistance"), a = S("spotA"), b = S("spotB");
			SizeF off = new SizeF(c.CommentLocation.X - c.Center.X, c.CommentLocation.Y - c.Center.Y);
			foreach (PointF p in new [] { new PointF(300, 200), new PointF(300, 400) }) {
				Ui.Drag(f, L, c.Center, p);
				Assert.Equal(p, c.Center);
				Near(p + off, c.CommentLocation);
				Assert.Equal(Auxi_Convert.PointToStr(p, PointStr.Commas), c.Comment.Text);
				Assert.Equal("dist=" + Auxi_Geometry.Distance(p, d.Center).ToString("F2"), d.Comment.Text);
				// The distance comment stays at x 100. Its y is 326 while spotCoordinates is level
				// with or below spotDistance, and 374 once it is above.
				Assert.Equal(new PointF(100, d.Center.Y <= p.Y ? 326 : 374), d.CommentLocation);
			}
			// After A and after B moves, both comments point away from the other spot.
			foreach (SpotCommented s in new [] { a, b }) {
				PointF p = s.Center + new SizeF(40, -70);
				Ui.Drag(f, L, s.Center, p);
				Assert.Equal(p, s.Center);
				Outside(a, b);
				Outside(b, a);
			}
		}

		[Fact]
		public void EachCommentDragsAndTurnsAloneAndARightClickOpensItsMenu() {
			SpotCommented c = S("spotCoordinates"), d = S("spotDistance");
			PointF spot = c.Center, q = c.CommentLocation + new SizeF(30, 20);
			Ui.Drag(f, L, c.CommentLocation, q);
			Near(q, c.CommentLocation);
			Assert.Equal(spot, c.Center);
			Ui.Drag(f, R, q + new SizeF(20, 0), q + new SizeF(0, -20));
			Near(q, c.CommentLocation);
			// The turn changes only the dragged comment's angle; the other comment's angle stays
			// at zero.
			Assert.Equal(Math.PI / 2, Ui.Get<double>(c.Comment, "m_angle"), 1);
			Assert.Equal(0, Ui.Get<double>(d.Comment, "m_angle"));
			Ui.Click(f, R, d.CommentLocation);
			Assert.Same(Ui.Get<ContextMenuStrip>(f, "menuOnComment"), f.ContextMenuStrip);
			Assert.Same(d.Comment, Ui.Get<CommentToPoint>(f, "cmntPressed"));
		}

		[Fact]
		public void RightClickOnSpotTunesItThroughACopy() {
			SpotCommented a = S("spotA"), b = S("spotB"), c = S("spotCoordinates");
			Font fnt = new Font(FontFamily.GenericSerif, 20);
			Form_Tuning_SpotCommented t = Tune(a, x => {
				x.Sample.Radius = 9;
				x.Sample.Color = Color.Orange;
				x.Sample.Comment.Text = "Z";
				x.Sample.Comment.Font = fnt;
				x.Sample.Comment.Color = Color.Navy;
				ClickAuto(x);
			});
			// Changes go to Sample, a separate object, and OK copies them to spot A, the font by
			// reference. The checkbox click switches calculated placement off.
			Assert.Equal("Spot A", t.Text);
			Assert.NotSame(a, t.Sample);
			Assert.Equal(9, a.Radius);
			Assert.Equal(Color.Orange, a.Color);
			Assert.Equal("Z", a.Comment.Text);
			Assert.Same(fnt, a.Comment.Font);
			Assert.Equal(Color.Navy, a.Comment.Color);
			Assert.False(a.Comment.UseCalcMethod);
			SizeF off = new SizeF(a.CommentLocation.X - a.Center.X, a.CommentLocation.Y - a.Center.Y);
			Ui.Drag(f, L, b.Center, b.Center + new SizeF(-100, -100));
			// With fixed placement, moving B leaves A's comment at its old offset from A. A second
			// click restores placement outside B.
			Near(a.Center + off, a.CommentLocation);
			Tune(a, ClickAuto);
			Assert.True(a.Comment.UseCalcMethod);
			Outside(a, b);
			// For spotCoordinates the same click turns calculated placement off.
			Tune(c, ClickAuto);
			Assert.False(c.Comment.UseCalcMethod);
		}

		[Fact]
		public void MoverCatchesCommentBeforeItsSpotAndButtonAndInfoBeforeSpots() {
			SpotCommented c = S("spotCoordinates"), a = S("spotA"), b = S("spotB");
			Mover m = Ui.Get<Mover>(f, "mover");
			Button btn = Ui.Get<Button>(f, "btnHelp");
			ClosableInfo info = Ui.Get<ClosableInfo>(f, "info");
			// The drop targets are spotCoordinates' center, a point 3 pixels left of the help
			// button's lower left corner, and a point inside the panel's lower left corner.
			Point pc = Point.Round(c.Center), pb = new Point(btn.Left - 3, btn.Bottom), pi = new Point(info.Area.Left + 5, info.Area.Bottom - 5);
			Ui.Drag(f, L, c.CommentLocation, pc);
			Ui.Drag(f, L, a.Center, pb);
			Ui.Drag(f, L, b.Center, pi);
			Assert.Equal(pb, Point.Round(a.Center));
			Assert.Equal(pi, Point.Round(b.Center));
			// A comment is caught before a spot, and the help button and panel are caught before
			// spots dropped onto them.
			Assert.Same(c.Comment, Ui.Caught(m, pc));
			Assert.Same(Ui.Get<SolitaryControl>(f, "scQuestion"), Ui.Caught(m, pb));
			Assert.Same(info, Ui.Caught(m, pi));
		}

		[Fact]
		public void RightPressMovedMoreThanThreePixelsOpensNothing() {
			SpotCommented d = S("spotDistance");
			bool opened = false;
			// On idle, closes any visible tuning form and notes that one opened. The handler is
			// removed in finally so it cannot reach later tests.
			EventHandler close = (s, e) => {
				foreach (Form t in Application.OpenForms.OfType<Form_Tuning_SpotCommented>().Where(x => x.Visible).ToArray()) {
					opened = true;
					t.Close();
				}
			};
			Application.Idle += close;
			try {
				Ui.Drag(f, R, d.Center, d.Center + new SizeF(4, 0));
			} finally {
				Application.Idle -= close;
			}
			Assert.False(opened);
			// On a comment, a 4 pixel right drag opens no menu, while a 3 pixel drag still counts
			// as a click.
			Ui.Drag(f, R, d.CommentLocation, d.CommentLocation + new SizeF(0, 4));
			Assert.Null(f.ContextMenuStrip);
			Ui.Drag(f, R, d.CommentLocation, d.CommentLocation + new SizeF(0, 3));
			Assert.NotNull(f.ContextMenuStrip);
		}

		[Fact]
		public void SpotRadiusIsClampedTo3To12InTheDrawnSpotAndItsCover() {
			SpotCommented d = S("spotDistance");
			Mover m = Ui.Get<Mover>(f, "mover");
			int x = (int) d.Center.X, y = (int) d.Center.Y;
			foreach (int r in new [] { 20, 0 }) {
				Tune(d, t => t.Sample.Radius = r);
				// k is the expected drawn radius, clamped to 3 through 12, and c is the caught
				// radius, at least 5. A radius of 20 gives k = 12 and c = 12; a radius of 0 gives
				// k = 3 and c = 5.
				int k = Math.Min(Math.Max(r, 3), 12), c = Math.Max(k, 5);
				Assert.Equal(k, d.Radius);
				Bitmap bmp = new Bitmap(f.ClientSize.Width, f.ClientSize.Height);
				using (Graphics g = Graphics.FromImage(bmp)) {
					typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object [] { new PaintEventArgs(g, f.ClientRectangle) });
				}
				// The last pixel inside the drawn radius is blue, and the pixel 2 beyond the
				// radius is not.
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(x + k - 1, y).ToArgb());
				Assert.NotEqual(Color.Blue.ToArgb(), bmp.GetPixel(x + k + 2, y).ToArgb());
				Assert.Same(d, Ui.Caught(m, new Point(x + c, y)));
				Assert.Null(Ui.Caught(m, new Point(x + c + 1, y)));
			}
		}
	}
}
