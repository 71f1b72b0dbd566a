/*
 * Checks the default views right after both windows open from a cleared registry. In the spots
 * window, every spot and its comment are caught at their own locations, and the panel is visible
 * and caught. In the circle window, there are two comments with their starting texts, and each
 * object is caught where it is drawn.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class StartTests : IDisposable
	{
		public StartTests() { Ui.ClearRegistry(); }
		public void Dispose() { Ui.CloseAll(); }

		[Fact]
		public void MainWindowOpensBothDemoWindowsWithTheirDefaultViews() {
			Form_SpotsCommented spots = Ui.Open<Form_SpotsCommented>("btnSpots");
			Mover mover = Ui.Get<Mover>(spots, "mover");
			foreach (string name in new [] { "spotCoordinates", "spotDistance", "spotA", "spotB" }) {
				SpotCommented spot = Ui.Get<SpotCommented>(spots, name);
				Assert.Same(spot, Ui.Caught(mover, Point.Round(spot.Center)));
				Assert.Same(spot.Comment, Ui.Caught(mover, Point.Round(spot.CommentLocation)));
			}
			ClosableInfo info = Ui.Get<ClosableInfo>(spots, "info");
			Assert.True(info.Visible);
			Assert.Same(info, Ui.Caught(mover, new Point(info.Area.Left + 5, info.Area.Bottom - 5)));

			Form_CircleWithComments circleForm = Ui.Open<Form_CircleWithComments>("btnCircle");
			mover = Ui.Get<Mover>(circleForm, "mover");
			CircleCommented circle = Ui.Get<CircleCommented>(circleForm, "circle");
			Assert.Equal(2, circle.Comments.Count);
			// The first comment starts at coefficient 0.8, and the second shows the current
			// radius.
			Assert.Equal("coef = 0.80", circle.Comments[0].Text);
			Assert.Equal("R = " + circle.Radius, circle.Comments[1].Text);
			Assert.Same(circle, Ui.Caught(mover, Point.Round(circle.Center)));
			foreach (CommentToCircle cmnt in circle.Comments) {
				Assert.Same(cmnt, Ui.Caught(mover, Point.Round(cmnt.Location)));
			}
			info = Ui.Get<ClosableInfo>(circleForm, "info");
			Assert.Same(info, Ui.Caught(mover, new Point(info.Area.Left + 5, info.Area.Bottom - 5)));
		}
	}
}
