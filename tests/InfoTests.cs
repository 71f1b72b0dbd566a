/*
 * Tests the closable information panel on the spots window. Its close square and the help button
 * toggle it, a left drag moves it, a right click opens a single tuning form, and it survives a
 * binary round trip. CloseSquare is the middle of the rcClose rectangle. Body is a point just
 * inside the panel's lower left corner, which the mover catches as the body node rather than the
 * close node.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class InfoTests : IDisposable
	{
		Form_SpotsCommented form;
		ClosableInfo info;
		Mover mover;

		public InfoTests() {
			Ui.ClearRegistry();
			form = Ui.Open<Form_SpotsCommented>("btnSpots");
			info = Ui.Get<ClosableInfo>(form, "info");
			mover = Ui.Get<Mover>(form, "mover");
		}
		public void Dispose() { Ui.CloseAll(); }

		Point CloseSquare { get { return Auxi_Geometry.Middle(Ui.Get<Rectangle>(info, "rcClose")); } }
		Point Body { get { return new Point(info.Area.Left + 10, info.Area.Bottom - 5); } }

		[Fact]
		public void CloseSquareHidesThePanelAndHelpButtonShowsIt() {
			// The help button is disabled while the panel shows. Closing the panel enables the
			// button, and the panel's body is no longer caught.
			Button btnHelp = Ui.Get<Button>(form, "btnHelp");
			Assert.False(btnHelp.Enabled);
			Ui.Click(form, MouseButtons.Left, CloseSquare);
			Assert.False(info.Visible);
			Assert.True(btnHelp.Enabled);
			Assert.NotSame(info, Ui.Caught(mover, Body));

			btnHelp.PerformClick();
			Assert.True(info.Visible);
			Assert.False(btnHelp.Enabled);
			Assert.Same(info, Ui.Caught(mover, Body));
		}

		[Fact]
		public void LeftDragOnTheBodyMovesThePanelWithItsCloseSquareAndRightDragDoesNot() {
			Point pt = info.Location, ptClose = CloseSquare;
			Ui.Drag(form, MouseButtons.Left, Body, Body - new Size(40, 30));
			Assert.Equal(pt - new Size(40, 30), info.Location);
			Assert.Equal(ptClose - new Size(40, 30), CloseSquare);

			// A right drag neither moves the panel nor counts as a click, so no tuning form opens.
			Ui.Drag(form, MouseButtons.Right, Body, Body - new Size(40, 30));
			Assert.Equal(pt - new Size(40, 30), info.Location);
			Assert.Null(info.ParamsForm);
		}

		[Fact]
		public void RightClickOpensOneTuningFormWhoseChangesShowAtOnce() {
			int changes = 0;
			// Each paint adds one to changes and each tuning change adds a hundred, so changes >=
			// 100 proves the Changed event fired.
			form.Paint += (s, e) => changes++;
			Ui.Click(form, MouseButtons.Right, Body);
			Form_Tuning_ClosableInfo tuning = info.ParamsForm;
			Assert.NotNull(tuning);
			Assert.Equal("Information area", tuning.Text);
			// A second right click must reuse the open tuning form rather than open another.
			Ui.Click(form, MouseButtons.Right, Body);
			Assert.Single(Application.OpenForms.OfType<Form_Tuning_ClosableInfo>());

			tuning.Changed += (s, e) => changes += 100;
			CheckBox checkFrame = Ui.Get<CheckBox>(tuning, "checkFrame");
			checkFrame.Checked = !checkFrame.Checked;
			Assert.Equal(checkFrame.Checked, info.ShowFrame);
			Assert.True(changes >= 100);

			tuning.Close();
			Assert.Null(info.ParamsForm);
			Ui.Click(form, MouseButtons.Right, Body);
			Assert.NotNull(info.ParamsForm);
			// Closing the panel through its square also closes its tuning form.
			Ui.Click(form, MouseButtons.Left, CloseSquare);
			Assert.Null(info.ParamsForm);
		}

		[Fact]
		public void FontChangeResizesThePanelAndMovesItsCloseSquare() {
			int width = info.Width;
			info.Font = new Font(info.Font.FontFamily, info.Font.Size * 2);
			Assert.True(info.Width > width);
			Rectangle rcClose = Ui.Get<Rectangle>(info, "rcClose");
			// After the font size doubles, the close square stays inside the panel, within 20
			// pixels of its right edge, and at least 20 pixels tall.
			Assert.True(rcClose.Right < info.Area.Right && rcClose.Right > info.Area.Right - 20);
			Assert.True(rcClose.Height >= 20);

			string text = info.Text;
			// An empty text is refused, so the old text stays.
			info.Text = "";
			Assert.Equal(text, info.Text);
		}

		[Fact]
		public void HelpButtonIsDraggedByTheFrameAroundIt() {
			Button btnHelp = Ui.Get<Button>(form, "btnHelp");
			Point pt = btnHelp.Location;
			// A point 3 pixels beyond the button's lower right corner lies on its frame, and
			// dragging from there moves the button.
			Point ptFrame = new Point(btnHelp.Right + 3, btnHelp.Bottom + 3);
			Ui.Drag(form, MouseButtons.Left, ptFrame, ptFrame + new Size(50, 20));
			Assert.Equal(pt + new Size(50, 20), btnHelp.Location);
		}

		[Fact]
		public void CloseNodeIsCaughtBeforeTheBody() {
			// The close square catches as node 0 and the body as node 1, so the square is caught
			// first where they meet.
			Assert.True(mover.Catch(CloseSquare, MouseButtons.Left));
			Assert.Equal(0, mover.CaughtNode);
			mover.Release();
			Assert.True(mover.Catch(Body, MouseButtons.Left));
			Assert.Equal(1, mover.CaughtNode);
			mover.Release();
		}

		[Fact]
		public void FileKeepsThePanelAndRefusesAnotherVersion() {
			info.Visible = false;
			info.BackColor = Color.Aqua;
			info.BrushClosing = new SolidBrush(Color.Navy);
			info.PenCross = new Pen(Color.Gold, 5);
			MemoryStream stream = new MemoryStream();
			info.IntoFile(new BinaryWriter(stream));
			// Rewinds the stream so that FromFile reads from the start of what IntoFile wrote.
			stream.Position = 0;
			ClosableInfo copy = ClosableInfo.FromFile(form, new BinaryReader(stream));
			Assert.Equal(info.Text, copy.Text);
			Assert.Equal(info.Font, copy.Font);
			Assert.Equal(info.Color.ToArgb(), copy.Color.ToArgb());
			Assert.Equal(Color.Aqua.ToArgb(), copy.BackColor.ToArgb());
			Assert.Equal(info.Location, copy.Location);
			Assert.False(copy.Visible);
			Assert.Equal(Color.Navy.ToArgb(), copy.BrushClosing.Color.ToArgb());
			Assert.Equal(Color.Gold.ToArgb(), copy.PenCross.Color.ToArgb());
			Assert.Equal(5, copy.PenCross.Width);

			stream = new MemoryStream();
			// A stream holding only the int 617 is read as another version, and FromFile returns
			// null.
			new BinaryWriter(stream).Write(617);
			stream.Position = 0;
			Assert.Null(ClosableInfo.FromFile(form, new BinaryReader(stream)));
		}
	}
}
