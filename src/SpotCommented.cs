using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ComplexObjects
{
	/// <summary>
	/// A spot with a comment that keeps its place to the spot, or follows its location method.
	/// </summary>
	public class SpotCommented: Spot
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		CommentToPoint m_comment = null;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public SpotCommented(Form form, PointF ptC): this(form, ptC, Color.Red) { }
		public SpotCommented(Form form, PointF ptC, Color color): this(form, ptC, 5, color) { }
		public SpotCommented(Form form, PointF ptC, int radius, Color color): base(ptC, radius, color) { }
		public SpotCommented(Form form, PointF ptC, int radius, Color color,
		                     double angleDeg, double distance, string txt, Font fnt, Color clrTxt): base(ptC, radius, color) {
			SetComment(form, angleDeg, distance, txt, fnt, clrTxt);
		}
		public void SetComment(CommentToPoint cmnt) {
			m_comment = cmnt;
		}
		public void SetComment(Form form, double angleDeg, double distance, string txt, Font fnt, Color clr) {
			m_comment = new CommentToPoint(form, Center, angleDeg, distance, txt, fnt, clr);
		}
		// copy the comment's view: text, font and color
		public void CopyCommentView(SpotCommented src) {
			m_comment.Text = src.Comment.Text;
			m_comment.Font = src.Comment.Font;
			m_comment.Color = src.Comment.Color;
		}
		// </constructor>

		// <properties>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public CommentToPoint Comment { get { return m_comment; } }
		public double DistanceToComment { get { return m_comment.DistanceToAnchor; } }
		/// <summary>
		/// radians
		/// </summary>
		public double AngleToComment { get { return m_comment.AngleToAnchor; } }
		public PointF CommentLocation { get { return m_comment.Location; } }
		/// <summary>
		/// Spot and comment together.
		/// </summary>
		public new RectangleF RectAround { get { return RectangleF.Union(base.RectAround, m_comment.RectAround); } }
		public SizeF ShiftFromAreaToSpot { get { return new SizeF(Center.X - RectAround.Left, Center.Y - RectAround.Top); } }
		// </properties>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		/// <summary>
		/// The comment goes in front of the spot.
		/// </summary>
		public void IntoMover(Mover mover, int iPos) {
			mover.Insert(iPos, this);
			mover.Insert(iPos, m_comment);
		}
		public new void Draw(Graphics grfx) {
			base.Draw(grfx);
			if (m_comment.Visible) {
				m_comment.Draw(grfx);
			}
		}
		public override void Move(int dx, int dy) {
			base.Move(dx, dy);
			m_comment.AnchorPoint = Center;
			m_comment.UpdateLocation();
		}
		// parameters <-> Registry
		public new void IntoRegistry(RegistryKey regkey, string name) {
			base.IntoRegistry(regkey, name);
			m_comment.IntoRegistry(regkey, name + "_Comment");
		}
		/// <summary>
		/// The comment gets calcMethod back, without calling it.
		/// </summary>
		public static SpotCommented FromRegistry(Form form, RegistryKey regkey, string name, Delegate_PointF calcMethod) {
			Spot spot = Spot.FromRegistry(regkey, name);
			CommentToPoint cmnt = CommentToPoint.FromRegistry(form, regkey, name + "_Comment", calcMethod);
			if ((spot == null) || (cmnt == null)) {
				return null;
			}
			SpotCommented ret = new SpotCommented(form, spot.Center, spot.Radius, spot.Color);
			ret.SetComment(cmnt);
			return ret;
		}
		// </methods>
	}
}
