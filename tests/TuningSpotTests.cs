/*
 * Tests the spot tuning dialog built for spot A: its grid of ten radius cells, its comment group
 * with a checkbox and text box, its menu on empty space and its image buttons. The constructor
 * shows the dialog and keeps the grid and the starting radius r0. Resize drags a grid border and
 * then proves that each of the ten cells is still reachable.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class TuningSpotTests : IDisposable
	{
		Form_Tuning_SpotCommented f;
		RectangleAllCellsInView rr;
		int r0;
		const MouseButtons L = MouseButtons.Left, R = MouseButtons.Right;

		public TuningSpotTests() {
			Ui.ClearRegistry();
			SpotCommented spot = Ui.Get<SpotCommented>(Ui.Open<Form_SpotsCommented>("btnSpots"), "spotA");
			f = new Form_Tuning_SpotCommented(Point.Empty, "t", spot, true, true);
			f.Show();
			Application.DoEvents();
			rr = Ui.Get<RectangleAllCellsInView>(f, "rrRadiusSamples");
			r0 = f.Sample.Radius;
		}
		public void Dispose() { Ui.CloseAll(); }

		static Point Mid(Rectangle rc) { return Auxi_Geometry.Middle(rc); }
		T Get<T>(string name) { return Ui.Get<T>(f, name); }
		/// <summary>
		/// Node 0 drags the right edge horizontally to x = to; any other node drags the bottom edge
		/// vertically to y = to. Afterwards the grid must hold at least ten cells, and the middle
		/// of cell i must map back to i.
		/// </summary>
		void Resize(int node, int to) {
			Rectangle rc = rr.Area;
			if (node == 0) {
				Ui.Drag(f, L, new Point(rc.Right, rc.Top + 5), new Point(to, rc.Top + 5));
			} else {
				Ui.Drag(f, L, new Point(rc.Left + 2, rc.Bottom), new Point(rc.Left + 2, to));
			}
			Assert.True(rr.Columns * rr.Rows >= 10);
			for (int i = 0; i < 10; i++) {
				Assert.Equal(i, rr.CellOrderByPoint(Mid(rr.CellArea(i)), out _, out _));
			}
		}

		[Fact]
		public void RadiusGridSelectsMovesAndResizes() {
			// Cell i stands for radius i + 3, so clicking cell 4 sets radius 7 and selects cell 4.
			Assert.Equal(f.Sample.Radius - 3, Get<int>("iSelectedCell"));
			Ui.Click(f, L, Mid(rr.CellArea(4)));
			Assert.Equal(7, f.Sample.Radius);
			Assert.Equal(4, Get<int>("iSelectedCell"));

			Point lt = rr.Area.Location;
			// Dragging from a cell moves the grid and changes no radius.
			Ui.Drag(f, L, Mid(rr.CellArea(0)), Mid(rr.CellArea(0)) + new Size(20, 0));
			Assert.Equal(lt + new Size(20, 0), rr.Area.Location);
			Assert.Equal(7, f.Sample.Radius);

			// A height of one cell gives one row of 10 cells. A width of two cells gives 2 columns
			// of 5 rows.
			Resize(1, rr.Area.Top + rr.CellHeight);
			Assert.Equal(new Size(10, 1), new Size(rr.Columns, rr.Rows));
			Resize(0, rr.Area.Left + 2 * rr.CellWidth);
			Assert.Equal(new Size(2, 5), new Size(rr.Columns, rr.Rows));
		}

		[Fact]
		public void CommentGroupFollowsItsElementsAndOpensItsParameters() {
			ElasticGroup group = Get<ElasticGroup>("groupComment");
			CheckBox check = Get<CheckBox>("checkboxAutomaticPlacement");
			Rectangle frame = group.FrameArea;
			foreach (Control ctrl in Get<Control []>("ctrlsGroup")) {
				Assert.True(frame.Contains(ctrl.Bounds));
			}
			Point pt = new Point(check.Left - 3, check.Top + check.Height / 2);
			// Dragging from just left of the checkbox by 40 pixels down makes the group frame's
			// bottom follow by 40.
			Ui.Drag(f, L, pt, pt + new Size(0, 40));
			Assert.Equal(frame.Bottom + 40, group.FrameArea.Bottom);

			frame = group.FrameArea;
			Ui.Click(f, R, new Point(frame.Left + 2, frame.Top + frame.Height / 2));
			// A right click on the frame opens one owned, non-modal dialog, and editing the title
			// there widens the frame at once.
			Form dlg = f.OwnedForms.Single();
			Assert.False(dlg.Modal);
			dlg.Controls.OfType<TextBox>().Single().Text = "A much longer title of the comment group";
			Assert.True(group.FrameArea.Width > frame.Width);
		}

		[Fact]
		public void EnterSetsTheCommentTextAndCheckboxThePlacement() {
			TextBox tb = Get<TextBox>("textboxCmnt");
			tb.Text = " New ";
			// Enter trims the text, so " New " becomes "New".
			Ui.Call(f, "KeyPress_textboxCmnt", tb, new KeyPressEventArgs('\r'));
			Assert.Equal("New", ((TextMR) f.Sample.Comment).Text);

			string msg = null;
			EventHandler idle = null;
			// Once the "Invalid comment" box shows, the handler reads its text, closes it and
			// unhooks itself. The blank text is refused and the old comment kept.
			idle = (s, e) => {
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == "Invalid comment");
				if (box != null) {
					Application.Idle -= idle;
					msg = Ui.Get<string>(box, "msgbox_text");
					box.Close();
				}
			};
			Application.Idle += idle;
			tb.Text = "  ";
			Ui.Call(f, "KeyPress_textboxCmnt", tb, new KeyPressEventArgs('\r'));
			Assert.Equal("Comment cannot be empty", msg);
			Assert.Equal("New", ((TextMR) f.Sample.Comment).Text);

			CheckBox check = Get<CheckBox>("checkboxAutomaticPlacement");
			Ui.Call(check, "OnClick", EventArgs.Empty);
			Assert.Equal(check.Checked, f.Sample.Comment.UseCalcMethod);
		}

		[Fact]
		public void RightClickOnEmptyOpensMenuWhoseDefaultViewRestoresLayout() {
			Rectangle area = rr.Area;
			Rectangle frame = Get<ElasticGroup>("groupComment").FrameArea;
			CheckBox check = Get<CheckBox>("checkboxAutomaticPlacement");
			Ui.Drag(f, L, Mid(area), Mid(area) + new Size(30, 30));
			Ui.Drag(f, L, new Point(check.Left - 3, check.Top + 5), new Point(check.Left + 27, check.Top + 45));
			check.Checked = !check.Checked;
			bool state = check.Checked;

			Ui.Click(f, R, new Point(f.ClientSize.Width - 2, 2));
			Assert.Same(Get<ContextMenuStrip>("menuOnEmpty"), f.ContextMenuStrip);
			// Default view restores the grid and group frame moved above, but keeps the toggled
			// checkbox and the matching placement. rr is fetched again afterwards.
			Get<ToolStripMenuItem>("miDefaultView").PerformClick();
			rr = Get<RectangleAllCellsInView>("rrRadiusSamples");
			Assert.Equal(area, rr.Area);
			Assert.Equal(frame, Get<ElasticGroup>("groupComment").FrameArea);
			Assert.Equal(state, check.Checked);
			Assert.Equal(state, f.Sample.Comment.UseCalcMethod);
		}

		[Fact]
		public void ImageButtonsShowPlaceholders() {
			foreach (string name in new [] { "btnSpotColor", "btnCommentColor", "btnCommentFont" }) {
				Assert.NotNull(Get<Button>(name).Image);
			}
		}

		[Fact]
		public void ClickOffTheCellsSelectsNothing() {
			Ui.Drag(f, L, Mid(rr.CellArea(4)), Mid(rr.CellArea(4)) + new Size(150, 0));
			// Three columns give four rows, or twelve cells, so cell 10 exists but holds no
			// radius, and clicking it leaves r0. A click 2 pixels right of the grid also leaves
			// r0.
			Resize(0, rr.Area.Left + 3 * rr.CellWidth);
			Ui.Click(f, L, Mid(rr.CellArea(10)));
			Assert.Equal(r0, f.Sample.Radius);
			Ui.Drag(f, L, Mid(rr.CellArea(9)), Mid(rr.CellArea(9)) + new Size(9, 0));
			Ui.Click(f, L, new Point(rr.Area.Right + 2, rr.Area.Top + 5));
			Assert.Equal(r0, f.Sample.Radius);
		}

		[Fact]
		public void ResizeNeverHidesACell() {
			// However far the border is dragged, columns and rows stay between 1 and 10, so no
			// cell is ever hidden.
			Resize(0, rr.Area.Left - 50);
			Assert.Equal(1, rr.Columns);
			Resize(0, rr.Area.Left + 20 * rr.CellWidth);
			Assert.Equal(10, rr.Columns);
			Resize(1, rr.Area.Top + 20 * rr.CellHeight);
			Assert.Equal(10, rr.Rows);
			Resize(1, rr.Area.Top - 50);
			Assert.Equal(1, rr.Rows);
		}
	}
}
