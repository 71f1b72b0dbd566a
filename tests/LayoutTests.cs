/*
 * Checks that windows come back as they were closed. Each test changes a window, records the
 * values it expects, closes the window and opens it again, then compares. The constructor calls
 * Ui.ClearRegistry so every test starts from the default views. Two tests also read and edit
 * multi-string records under Registry.CurrentUser, at Form_Main.strRegKey plus the form's class
 * name. The last test shows that a record with a changed first entry or too few entries gives the
 * default view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace ComplexObjects.Tests
{
	public class LayoutTests : IDisposable
	{
		public LayoutTests() { Ui.ClearRegistry(); }
		public void Dispose() { Ui.CloseAll(); }

		/// <summary>
		/// Closes the form and opens a new instance with the same button name. The new instance can
		/// only match through what the closed one left behind.
		/// </summary>
		static T Reopen<T>(T form, string button) where T : Form {
			form.Close();
			return Ui.Open<T>(button);
		}

		[Fact]
		public void SpotsWindowComesBackAsItWasClosed() {
			Form_SpotsCommented form = Ui.Open<Form_SpotsCommented>("btnSpots");
			SpotCommented spotA = Ui.Get<SpotCommented>(form, "spotA");
			SpotCommented spotDistance = Ui.Get<SpotCommented>(form, "spotDistance");
			Ui.Drag(form, MouseButtons.Left, spotA.Center, spotA.Center + new Size(-60, 40));
			Ui.Drag(form, MouseButtons.Left, spotDistance.CommentLocation, spotDistance.CommentLocation + new Size(30, 30));
			Ui.Drag(form, MouseButtons.Right, spotDistance.CommentLocation + new Size(20, 0), spotDistance.CommentLocation + new Size(0, -20));
			// Passes Ui.WhenShown a callback, before the right click on spot A, that sets the
			// tuning sample's radius and color and presses OK. Spot A then carries those values.
			Ui.WhenShown<Form_Tuning_SpotCommented>(tuning => {
				tuning.Sample.Radius = 10;
				tuning.Sample.Color = Color.Brown;
				Ui.Get<Button>(tuning, "btnOK").PerformClick();
			});
			Ui.Click(form, MouseButtons.Right, spotA.Center);
			ClosableInfo info = Ui.Get<ClosableInfo>(form, "info");
			info.BackColor = Color.Pink;
			// Hides the panel through its close square.
			Ui.Click(form, MouseButtons.Left, Auxi_Geometry.Middle(Ui.Get<Rectangle>(info, "rcClose")));
			Button btnHelp = Ui.Get<Button>(form, "btnHelp");
			// Drags the help button by its frame, starting just right of its top right corner,
			// moving 90 pixels right and 10 pixels down.
			Ui.Drag(form, MouseButtons.Left, new Point(btnHelp.Right + 3, btnHelp.Top), new Point(btnHelp.Right + 93, btnHelp.Top + 10));
			form.ClientSize = new Size(700, 500);
			Point ptHelp = btnHelp.Location;
			PointF ptA = spotA.Center, ptCmnt = spotDistance.CommentLocation;
			// Reads the comment's m_angle, which is compared after reopening to six decimals.
			double angle = Ui.Get<double>(spotDistance.Comment, "m_angle");

			form = Reopen(form, "btnSpots");
			Assert.Equal(new Size(700, 500), form.ClientSize);
			Assert.Equal(ptHelp, Ui.Get<Button>(form, "btnHelp").Location);
			Assert.True(Ui.Get<Button>(form, "btnHelp").Enabled);
			info = Ui.Get<ClosableInfo>(form, "info");
			Assert.False(info.Visible);
			Assert.Equal(Color.Pink.ToArgb(), info.BackColor.ToArgb());
			// The panel's text is compared with the form's infotext field.
			Assert.Equal(Ui.Get<string>(form, "infotext"), info.Text);
			spotA = Ui.Get<SpotCommented>(form, "spotA");
			Assert.Equal(ptA, spotA.Center);
			Assert.Equal(10, spotA.Radius);
			Assert.Equal(Color.Brown.ToArgb(), spotA.Color.ToArgb());
			spotDistance = Ui.Get<SpotCommented>(form, "spotDistance");
			Assert.Equal(ptCmnt, spotDistance.CommentLocation);
			Assert.Equal(angle, Ui.Get<double>(spotDistance.Comment, "m_angle"), 6);
			// The distance comment's text is built anew, so only its prefix is checked.
			Assert.StartsWith("dist=", spotDistance.Comment.Text);

			SpotCommented spotCoordinates = Ui.Get<SpotCommented>(form, "spotCoordinates");
			Ui.Drag(form, MouseButtons.Left, spotCoordinates.Center, spotCoordinates.Center + new Size(0, 300));
			// Moving spotCoordinates 300 pixels down puts spotDistance's comment 24 pixels above
			// its spot, even though that comment was restored at a hand-dragged place.
			Assert.Equal(spotDistance.Center.Y - 24, spotDistance.CommentLocation.Y);
		}

		[Fact]
		public void CircleWindowComesBackAsItWasClosed() {
			Form_CircleWithComments form = Ui.Open<Form_CircleWithComments>("btnCircle");
			CircleCommented circle = Ui.Get<CircleCommented>(form, "circle");
			Ui.Drag(form, MouseButtons.Left, circle.Center, circle.Center + new Size(-30, 20));
			// A right drag from 50 pixels right of the center to 50 pixels above turns the circle.
			// The next drag goes from the border point to 40 pixels further in.
			Ui.Drag(form, MouseButtons.Right, circle.Center + new Size(50, 0), circle.Center + new Size(0, -50));
			Ui.Drag(form, MouseButtons.Left, circle.Center + new SizeF(circle.Radius, 0), circle.Center + new SizeF(circle.Radius - 40, 0));
			CommentToCircle cmnt = circle.Comments[1];
			cmnt.Font = new Font(cmnt.Font.FontFamily, 20);
			cmnt.Color = Color.Olive;
			Ui.Drag(form, MouseButtons.Right, cmnt.Location + new Size(20, 0), cmnt.Location + new Size(0, -20));
			circle.Comments[0].Visible = false;
			PointF ptCenter = circle.Center, ptCmnt = cmnt.Location;
			float radius = circle.Radius;
			double angle = Ui.Get<double>(circle, "m_angle"), angleCmnt = Ui.Get<double>(cmnt, "m_angle");

			form = Reopen(form, "btnCircle");
			circle = Ui.Get<CircleCommented>(form, "circle");
			Assert.Equal(ptCenter, circle.Center);
			Assert.Equal(radius, circle.Radius);
			Assert.Equal(angle, Ui.Get<double>(circle, "m_angle"), 6);
			Assert.False(circle.Comments[0].Visible);
			cmnt = circle.Comments[1];
			// The comment's location is compared to three decimals, not exactly.
			Assert.Equal(ptCmnt.X, cmnt.Location.X, 3);
			Assert.Equal(ptCmnt.Y, cmnt.Location.Y, 3);
			Assert.Equal(angleCmnt, Ui.Get<double>(cmnt, "m_angle"), 6);
			Assert.Equal(20, cmnt.Font.Size);
			Assert.Equal(Color.Olive.ToArgb(), cmnt.Color.ToArgb());
			Assert.StartsWith("R = ", cmnt.Text);
		}

		[Fact]
		public void TuningDialogComesBackAsItWasClosed() {
			Form_SpotsCommented form = Ui.Open<Form_SpotsCommented>("btnSpots");
			SpotCommented spotB = Ui.Get<SpotCommented>(form, "spotB");
			// Built with true as the last argument. The reopened dialog below passes false, and
			// its automatic placement checkbox must then be disabled.
			Form_Tuning_SpotCommented tuning = new Form_Tuning_SpotCommented(Point.Empty, "B", spotB, true, true);
			tuning.Show();
			RectangleAllCellsInView cells = Ui.Get<RectangleAllCellsInView>(tuning, "rrRadiusSamples");
			Rectangle area = cells.Area;
			// Drags the grid's right edge to three cell widths from its left edge, then moves the
			// grid by its first cell and the sample by its center.
			Ui.Drag(tuning, MouseButtons.Left, new Point(area.Right, area.Top + 5), new Point(area.Left + 3 * cells.CellWidth, area.Top + 5));
			Ui.Drag(tuning, MouseButtons.Left, Auxi_Geometry.Middle(cells.CellArea(0)), Auxi_Geometry.Middle(cells.CellArea(0)) + new Size(20, 30));
			Ui.Drag(tuning, MouseButtons.Left, tuning.Sample.Center, tuning.Sample.Center + new Size(10, 5));
			ElasticGroup group = Ui.Get<ElasticGroup>(tuning, "groupComment");
			group.Location = group.FrameArea.Location + new Size(15, 10);
			Font font = new Font(FontFamily.GenericSerif, 12);
			Ui.Get<CommentedControlLTP>(tuning, "ccSpotColor").Font = font;
			Ui.Get<SolitaryControl>(tuning, "scOK").Font = font;
			group.Font = font;
			// Sets fntSelected directly, and its name must come back after reopening.
			Ui.Set(tuning, "fntSelected", font);
			tuning.ClientSize = tuning.ClientSize + new Size(40, 30);
			Rectangle areaCells = cells.Area, frame = group.FrameArea;
			Point ptOK = Ui.Get<Button>(tuning, "btnOK").Location;
			Size size = tuning.ClientSize;
			PointF ptSample = tuning.Sample.Center;
			tuning.Close();
			// Adds 0.25 to the value at index 3 of the stored Main record before reopening. Every
			// size and position asserted below must still match exactly.
			using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(Form_Main.strRegKey + "Form_Tuning_SpotCommented")) {
				string [] main = (string []) regkey.GetValue("Main");
				main[3] = (Convert.ToSingle(main[3]) + 0.25f).ToString();
				regkey.SetValue("Main", main, RegistryValueKind.MultiString);
			}

			tuning = new Form_Tuning_SpotCommented(Point.Empty, "B", spotB, true, false);
			tuning.Show();
			Assert.False(Ui.Get<CheckBox>(tuning, "checkboxAutomaticPlacement").Enabled);
			Assert.Equal(size, tuning.ClientSize);
			Assert.Equal(ptSample, tuning.Sample.Center);
			Assert.Equal(areaCells, Ui.Get<RectangleAllCellsInView>(tuning, "rrRadiusSamples").Area);
			Assert.Equal(frame, Ui.Get<ElasticGroup>(tuning, "groupComment").FrameArea);
			Assert.Equal(ptOK, Ui.Get<Button>(tuning, "btnOK").Location);
			Assert.Equal(font.Name, Ui.Get<Font>(tuning, "fntSelected").Name);
			Assert.Equal(font.Name, Ui.Get<Button>(tuning, "btnOK").Font.Name);
		}

		[Fact]
		public void OlderShortOrMissingRecordsGiveTheDefaultViewWithoutCallingLocationMethods() {
			Form_SpotsCommented form = Ui.Open<Form_SpotsCommented>("btnSpots");
			PointF ptDefault = Ui.Get<SpotCommented>(form, "spotA").Center;
			Ui.Drag(form, MouseButtons.Left, ptDefault, ptDefault + new Size(50, 50));
			form.Close();
			// With the first entry of Main replaced by 617, the next opening must ignore the
			// record, so spot A returns to its default center despite the earlier drag.
			using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(Form_Main.strRegKey + "Form_SpotsCommented")) {
				string [] main = (string []) regkey.GetValue("Main");
				main[0] = "617";
				regkey.SetValue("Main", main, RegistryValueKind.MultiString);
			}
			form = Ui.Open<Form_SpotsCommented>("btnSpots");
			Assert.Equal(ptDefault, Ui.Get<SpotCommented>(form, "spotA").Center);
			form.Close();

			using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(Form_Main.strRegKey + "Form_SpotsCommented")) {
				string [] spot = (string []) regkey.GetValue("spotB");
				// A spotB record cut to two entries also gives the default view.
				regkey.SetValue("spotB", new string [] { spot[0], spot[1] }, RegistryValueKind.MultiString);
			}
			form = Ui.Open<Form_SpotsCommented>("btnSpots");
			Assert.Equal(ptDefault, Ui.Get<SpotCommented>(form, "spotA").Center);
			form.Close();

			form = Ui.Open<Form_SpotsCommented>("btnSpots");
			int calls = 0;
			using (RegistryKey regkey = Registry.CurrentUser.OpenSubKey(Form_Main.strRegKey + "Form_SpotsCommented")) {
				// The callback counts its calls. Reading the spot from the registry must not call
				// it, the comment must use calculated placement, and a single Move calls it
				// exactly once.
				SpotCommented spot = SpotCommented.FromRegistry(form, regkey, "spotA", () => { calls++; return PointF.Empty; });
				Assert.Equal(0, calls);
				Assert.True(spot.Comment.UseCalcMethod);
				spot.Move(5, 5);
				Assert.Equal(1, calls);
			}
		}
	}
}
