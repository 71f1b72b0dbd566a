/*
 * Shows four commented spots: one whose comment lists its own coordinates, one whose comment shows
 * its distance to the first, and two labelled spots joined by a line, each with its comment pushed
 * outward along that line. On load the objects are rebuilt from the Registry, or built by
 * DefaultView if that fails, and then registered with the Mover by RenewMover. The mouse handlers
 * let the Mover drag objects, recompute dependent comments during moves, and turn short right
 * clicks into tuning dialogs or a context menu. Closing the form writes everything back to the
 * Registry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ComplexObjects
{
    public partial class Form_SpotsCommented: Form
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		private const string strAddRegKey     = "Form_SpotsCommented";
		private       string infotext =  "Each comment can be moved and rotated individually, but the position\n" +
				                         "for three (of the four) comments is automatically adjusted.\n" +
		                                 "Font and color of any comment can be changed via its small menu;\n" +
		                                 "To modify any spot, make a right click on the it.\n" +
		                                 "Right click on the informations opens its tuning dilog.";
		// version
		private       int          m_version = 618;
		// mover
		private       Mover        mover = null;
		// to deal with drawing
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯
		private       Point        ptMouse_Down;
        /// <summary>
        /// Release point of the last button; OnContextMenuChanged opens the comment menu here.
        /// </summary>
        private       Point        ptMouse_Up;
		// objects to draw
		private       SolitaryControl    scQuestion = null;
		/// <summary>
		/// Registry value name under which the form's own 15 strings are stored.
		/// </summary>
		private const string        name = "Main";
		private       SpotCommented spotCoordinates = null,
		                            spotDistance    = null,
		                            spotA           = null,
		                            spotB           = null;
		/// <summary>
		/// Comment caught by the last short right click; both context menu handlers act on it.
		/// </summary>
		private       CommentToPoint cmntPressed = null;
		private       Pen            penDistance = null,
		                             penLetters = null;
		private       Font           fntCmnts = null;
		private       ClosableInfo info = null;
		/// <summary>
		/// Set only when RestoreFromRegistry rebuilt every object, which lets OnLoad skip
		/// DefaultView.
		/// </summary>
		private       bool         bRestore = false;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public Form_SpotsCommented() {
			InitializeComponent();
			mover = new Mover(this);
			// Bold, four points larger than the form font; DefaultView gives it to every comment.
			fntCmnts = new Font(this.Font.FontFamily,this.Font.SizeInPoints + 4, FontStyle.Bold);
		}
		private void OnLoad(object sender, EventArgs e) {
			// Restore must run first; DefaultView is called only if it did not fully succeed, so
			// the objects below always exist before they are used.
			RestoreFromRegistry();
			if (!bRestore) {
				DefaultView();
			}
			btnHelp.Enabled = !info.Visible;
			// Must come after the objects exist, because RenewMover reads all of them.
			RenewMover();
		}
		/// <summary>
		/// Save size into the Registry
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			SaveIntoRegistry();
		}
		// default view
		public void DefaultView() {
			// version was defined directly in the field
			// space around
			Spaces spaces = new Spaces(this);
			// size of form
			ClientSize = new Size(760,570);
			// question control
			btnHelp.Location = new Point(spaces.FormSideSpace,spaces.FormTopSpace);
			scQuestion = new SolitaryControl(btnHelp);
			// spots
			spotCoordinates = new SpotCommented(this,new PointF(400,100),6,Color.Magenta);
			// No calculation method is set, so this comment keeps its own position; its text comes
			// from CoordinatesToString and is refreshed in OnMouseMove.
			spotCoordinates.SetComment(new CommentToPoint(this, spotCoordinates.Center, 40, 50, this.CoordinatesToString, fntCmnts, spotCoordinates.Color));
			spotDistance = new SpotCommented(this,new PointF(100,350),6,Color.Blue);
			// Text is left null here; CalcCmntLocation_spotDistance writes the text each time it
			// runs.
			spotDistance.SetComment(new CommentToPoint(this,spotDistance.Center,150,26,null,fntCmnts,spotDistance.Color));
			spotDistance.Comment.SetCalcMethod(this.CalcCmntLocation_spotDistance);
			spotDistance.Comment.UpdateLocation();
			penDistance = new Pen(spotDistance.Color);
			spotA = new SpotCommented(this,new PointF(370,260));
			spotB = new SpotCommented(this,new PointF(650,380),Color.Green);
			spotA.SetComment(this,45,26,"A",fntCmnts,spotA.Color);
			spotA.Comment.SetCalcMethod(this.CalcCommentLocation_spotA);
			spotA.Comment.UpdateLocation();
			spotB.SetComment(this,45,26,"B",fntCmnts,spotB.Color);
			spotB.Comment.SetCalcMethod(this.CalcCommentLocation_spotB);
			spotB.Comment.UpdateLocation();
			penLetters = new Pen(Color.Magenta);
			// information
			info = new ClosableInfo(this,new Point(210,ClientSize.Height - 100),infotext);
			// Places the info at the lower right corner, inside the standard margins from Spaces.
			info.Location = new Point(ClientSize.Width - (info.Width + spaces.FormSideSpace),ClientSize.Height - (info.Height + spaces.FormBtmSpace));
			info.BackColor = Color.LightYellow;
		}
		// </constructor>
		// <properties>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯¯¯
		private string CoordinatesToString { get { return Auxi_Convert.PointToStr(spotCoordinates.Center, PointStr.Commas); } }
		/// <summary>
		/// Computes the comment position and also rewrites the comment text. With the default spots
		/// at (400,100) and (100,350), the distance is sqrt(300²+250²) ≈ 390.51, giving
		/// "dist=390.51". Since 350 &gt; 100, dy = 24 and the result is (100,374): the comment sits
		/// on the side away from the coordinates spot.
		/// </summary>
		private PointF CalcCmntLocation_spotDistance() {
			double dist = Auxi_Geometry.Distance(spotCoordinates.Center, spotDistance.Center);
			spotDistance.Comment.Text = "dist=" + dist.ToString("F2");
			PointF pt = spotDistance.Center;
			int dy;
			if (pt.Y <= spotCoordinates.Center.Y)
				dy = -24;
			else dy = 24;
			return new PointF(pt.X,spotDistance.Center.Y + dy);
		}
		public PointF CalcCommentLocation_spotA() {
			return CommentOutside(spotA, spotB);
		}
		public PointF CalcCommentLocation_spotB() {
			return CommentOutside(spotB, spotA);
		}
		/// <summary>
		/// Puts the comment of spot on the line from spotAnother through spot, past spot by the
		/// comment's distance. For A (370,260) and B (650,380), distAB = sqrt(280²+120²) ≈ 304.63.
		/// With a distance of 20, k ≈ 324.63/304.63 ≈ 1.066. When the spots coincide the direction
		/// is undefined, so the current comment location is kept and no division by zero occurs.
		/// </summary>
		public PointF CommentOutside(SpotCommented spot, SpotCommented spotAnother) {
			PointF ptA = spot.Center;
			PointF ptB = spotAnother.Center;
			double distAB = Auxi_Geometry.Distance(ptB, ptA);
			double distToComment = spot.DistanceToComment;
			if (distAB > 0) {
				double k = (distAB + distToComment) / distAB;
				PointF pt = Auxi_Geometry.PointOnLine(ptB, ptA, k);
				return pt;
			} else return spot.CommentLocation;
		}
		// </properties>
		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯¯
		private void RenewMover() {
			// mover
			mover.Clear();
			// Each spot registers itself, and presumably its comment, at the mover.
			spotCoordinates.IntoMover(mover,0);
			spotDistance.IntoMover(mover,0);
			spotA.IntoMover(mover,0);
			spotB.IntoMover(mover,0);
			// Inserting at index 0 puts the info, and then the help button, ahead of the spots in
			// the mover's list. The info is included only while it is shown.
			if (info.Visible) {
				mover.Insert(0,info);
			}
			mover.Insert(0,scQuestion);
		}
		private void OnPaint(object sender, PaintEventArgs e) {
			Graphics grfx = e.Graphics;
			spotCoordinates.Draw(grfx);
			spotDistance.Draw(grfx);
			// Connecting lines are drawn after their spots, and the info is drawn last so it
			// appears on top.
			grfx.DrawLine(penDistance,spotCoordinates.Center,spotDistance.Center);
			spotA.Draw(grfx);
			spotB.Draw(grfx);
			grfx.DrawLine(penLetters,spotA.Center,spotB.Center);
			info.Draw(grfx);
		}
		private void OnMouseDown(object sender, MouseEventArgs e) {
			this.ptMouse_Down = e.Location;
			mover.Catch(e.Location,e.Button);
			// Resetting to null on every press means the next assignment in OnMouseUp is a real
			// change and raises ContextMenuStripChanged, which is what shows the menu.
			this.ContextMenuStrip = null;
		}
		private void OnMouseUp(object sender, MouseEventArgs e) {
			ptMouse_Up = e.Location;
			// A release within 3 pixels of the press counts as a click rather than a drag.
			double dist = Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up);
			int i, j;
			if (mover.Release(out i, out j)) {
				GraphicalObject src = mover.WasCaughtSource;
				// left button
				if (e.Button == MouseButtons.Left) {
					if (src is ClosableInfo) {
						// A left release on node 0 of the info closes it and re-enables the help
						// button.
						if (j == 0) {
							info.Visible = false;
							btnHelp.Enabled = true;
							RenewMover();
							Invalidate();
							return;
						}
					}
				// right button
				} else if (e.Button == MouseButtons.Right) {
					if (dist <= 3) {
						if (src is SpotCommented) {
							if (src.ID == spotCoordinates.ID) {
								TuningSpot(spotCoordinates,"Spot with coordinates");
								return;
							}
							if (src.ID == spotDistance.ID) {
								TuningSpot(spotDistance,"Spot with distance");
								return;
							}
							// Any spot other than the first three is treated as spotB.
							if (src.ID == spotA.ID) {
								TuningSpot(spotA,"Spot A");
							} else TuningSpot(spotB,"Spot B");
							return;
						}
						if (src is CommentToPoint) {
							cmntPressed = src as CommentToPoint;
							// Assigning the menu raises ContextMenuStripChanged, and
							// OnContextMenuChanged then shows it.
							this.ContextMenuStrip = menuOnComment;
							return;
						}
						if (src is ClosableInfo) {
							this.TuningInfo(e.Location);
						}
					}
				}
			}
		}
		private void OnMouseMove(object sender, MouseEventArgs e) {
			// When the coordinates spot moves, its text and the distance comment are recomputed.
			// Moving A or B repositions the other spot's comment, because that comment's position
			// depends on the moved spot. The moved spot's own comment is not recalculated here.
			if (mover.Move(e.Location)) {
				GraphicalObject src = mover.CaughtSource;
				if (src is SpotCommented) {
					if (src.ID == spotCoordinates.ID) {
						spotCoordinates.Comment.Text = CoordinatesToString;
						spotDistance.Comment.UpdateLocation();
					} else if (src.ID == spotA.ID) {
						spotB.Comment.UpdateLocation();
					} else if (src.ID == spotB.ID) {
						spotA.Comment.UpdateLocation();
					}
				}
				Invalidate();
			}
		}
		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			if (this.ContextMenuStrip != null) {
				this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
			}
		}
		private void Click_btnHelp(object sender, EventArgs e)
		{
			info.Visible = true;
			btnHelp.Enabled = false;
			RenewMover();
			Invalidate();
		}
		// tuning spots with comments
		private void TuningSpot(SpotCommented spot, string title) {
			bool editTitle = false;
			// The editTitle flag is passed as false to the tuning dialog.
			Form_Tuning_SpotCommented f = new Form_Tuning_SpotCommented(this.PointToScreen(Point.Round(spot.Center)), title,spot,editTitle,true);
			if (DialogResult.OK == f.ShowDialog()) {
				SpotCommented sample = (SpotCommented)f.Sample;
				spot.CopyView(sample);
				spot.CopyCommentView(sample);
				// Only the coordinates spot has no calculation method, so the flag is copied only
				// for the other three spots.
				if (spot.ID != this.spotCoordinates.ID) {
					spot.Comment.UseCalcMethod = sample.Comment.UseCalcMethod;
				}
				spot.Comment.UpdateLocation();
				Invalidate();
			}
			f.Dispose();
		}
		// shared comments's methods
		private void Click_miCommentFont(object sender, EventArgs e)
		{
			FontDialog fdlgFont = new FontDialog();
			fdlgFont.Font = cmntPressed.Font;
			if (fdlgFont.ShowDialog() == DialogResult.OK) {
				cmntPressed.Font = fdlgFont.Font;
				Invalidate();
			}
		}
		private void Click_miCommentColor(object sender, EventArgs e)
		{
			ColorDialog fdlgColor = new ColorDialog();
			fdlgColor.Color = cmntPressed.Color;
			if (fdlgColor.ShowDialog() == DialogResult.OK) {
				cmntPressed.Color = fdlgColor.Color;
				Invalidate();
			}
		}
		// Information
		private void TuningInfo(Point pt) {
			// Passes RenewMover and ParamsChanged to the dialog so it can call back into the form
			// while the dialog is open.
			info.ParametersDialog(this, new Delegate_NoParams(this.RenewMover), new EventHandler(this.ParamsChanged), null, this.PointToScreen(pt));
			Invalidate();
		}
		private void ParamsChanged(object sender, EventArgs ea) {
			Invalidate();
		}
		// saving into registry
		private void SaveIntoRegistry() {
			// The key path is Form_Main.strRegKey with this form's suffix appended.
			string strRegKeyLocal = Form_Main.strRegKey + strAddRegKey;
			RegistryKey regkey = null;
			try {
				regkey = Registry.CurrentUser.CreateSubKey(strRegKeyLocal);
				if (regkey != null) {
					// Writes 15 strings: the version, the client width and height, then six values
					// for each pen (A, R, G, B, width and dash style). This layout matches the
					// Length == 15 check and the offsets 1, 3 and 9 in RestoreFromRegistry.
					regkey.SetValue(name, new string[] { 
					                	m_version.ToString(),
					                	ClientSize.Width.ToString(),ClientSize.Height.ToString(),
					                	penDistance.Color.A.ToString(),
					                	penDistance.Color.R.ToString(),
					                	penDistance.Color.G.ToString(),
					                	penDistance.Color.B.ToString(),
					                	penDistance.Width.ToString(),
					                	((int)penDistance.DashStyle).ToString(),
					                	penLetters.Color.A.ToString(),
					                	penLetters.Color.R.ToString(),
					                	penLetters.Color.G.ToString(),
					                	penLetters.Color.B.ToString(),
					                	penLetters.Width.ToString(),
					                	((int)penLetters.DashStyle).ToString(),
					},
					                   RegistryValueKind.MultiString);
					scQuestion.IntoRegistry(regkey,"scQuestion");
					info.IntoRegistry(regkey,"info");
					spotCoordinates.IntoRegistry(regkey,"spotCoordinates");
					spotDistance.IntoRegistry(regkey,"spotDistance");
					spotA.IntoRegistry(regkey,"spotA");
					spotB.IntoRegistry(regkey,"spotB");
				}
			} catch {	} finally {
				if (regkey != null)
					regkey.Close();
			}
		}
		private void RestoreFromRegistry() {
			string strRegKeyLocal = Auxi_DLL_Internal.PathDefinedByExecutable();
			strRegKeyLocal += strAddRegKey;
			RegistryKey regkey = null;
			try {
				regkey = Registry.CurrentUser.OpenSubKey(strRegKeyLocal);
				if (regkey != null) {
					// for main
					string[] data = (string[])regkey.GetValue(name);
					// Data is rejected if it is missing, has the wrong length, or has a version
					// older than m_version.
					if ((data != null)&&(data.Length == 15) && (Convert.ToInt32(data[0]) >= m_version)) {
						this.ClientSize = Auxi_Convert.ToSize(data, 1);
						this.penDistance = Auxi_Convert.ToPen(data, 3);
						this.penLetters = Auxi_Convert.ToPen(data, 9);
						scQuestion = SolitaryControl.FromRegistry(regkey, "scQuestion", btnHelp);
						info = ClosableInfo.FromRegistry(this,regkey,"info");
						spotCoordinates = SpotCommented.FromRegistry(this,regkey,"spotCoordinates",null);
						spotDistance = SpotCommented.FromRegistry(this,regkey,"spotDistance",this.CalcCmntLocation_spotDistance);
						spotA = SpotCommented.FromRegistry(this,regkey,"spotA",this.CalcCommentLocation_spotA);
						spotB = SpotCommented.FromRegistry(this,regkey,"spotB",this.CalcCommentLocation_spotB);
						// If any object failed to load, bRestore stays false and OnLoad rebuilds
						// everything with DefaultView; finally still closes the key.
						if ((scQuestion == null) || (info == null) || (penDistance == null) || (penLetters == null) || (spotCoordinates == null) || (spotDistance == null) || (spotA == null) || (spotB == null)) {
							return;
						}
						bRestore = true;
					}
					regkey.Close();	
				}
			} catch {	} finally {
				if (regkey != null)
					regkey.Close();
			}
		}
		// </methods>
	}
}
