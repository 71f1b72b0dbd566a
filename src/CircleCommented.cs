/*
 * Pairs a sectored circle with comments placed by angle and coefficient from its centre and
 * radius. Comments are drawn after the circle and inserted ahead of it in the mover, and after any
 * successful node move each one gets the new centre and radius. The circle and each comment are
 * saved as separate registry values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ComplexObjects
{
	/// <summary>
	/// A sectored circle with comments; moving and resizing carry the comments along, turning
	/// does not.
	/// </summary>
	public class CircleCommented: Circle_SimpleCover
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		List<CommentToCircle> m_comments = new List<CommentToCircle>();
		const int m_version = 621;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public CircleCommented(Form form, Mover mover, Point center, int radius, double [] values, Color clrFirst, Color clrLast)
			: base(center, radius, values, clrFirst, clrLast) {
			m_form = form;
		}
		public void AddComment(double angleDeg, double coef, string txt, Font fnt, double textAngleDeg, Color clr) {
			// The comment is placed from the circle's centre and radius as they are now; later
			// moves reach it through CircleChanged in MoveNode.
			m_comments.Add(new CommentToCircle(m_form, m_center, m_radius, angleDeg, coef, txt, fnt, textAngleDeg, clr));
		}
		// </constructor>

		// <properties>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public List<CommentToCircle> Comments { get { return m_comments; } }
		public int CommentsVisibleNumber { get { return m_comments.FindAll(cmnt => cmnt.Visible).Count; } }
		public int CommentsInvisibleNumber { get { return m_comments.Count - CommentsVisibleNumber; } }
		// </properties>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		/// <summary>
		/// The visible comments go in front of the circle.
		/// </summary>
		public void IntoMover(Mover mover, int iPos) {
			// Inserting the comments at the same iPos afterwards puts them ahead of the circle;
			// hidden comments are left out of the mover.
			mover.Insert(iPos, this);
			foreach (CommentToCircle cmnt in m_comments) {
				if (cmnt.Visible) {
					mover.Insert(iPos, cmnt);
				}
			}
		}
		public new void Draw(Graphics grfx) {
			base.Draw(grfx);
			foreach (CommentToCircle cmnt in m_comments) {
				if (cmnt.Visible) {
					cmnt.Draw(grfx);
				}
			}
		}
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			bool ret = base.MoveNode(i, dx, dy, ptM, catcher);
			if (ret) {
				foreach (CommentToCircle cmnt in m_comments) {
					// This also runs after turns. CircleChanged keeps each comment's angle and
					// coefficient, so only a change of centre or radius shifts a comment: resizing
					// from 100 to 120 moves a coefficient of 0.5 from 50 to 60 pixels out.
					cmnt.CircleChanged(m_center, m_radius);
				}
			}
			return ret;
		}
		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				// Layout: version, centre X and Y, radius, angle, two ARGB colours at indices 5 to
				// 12, comment count at 13, value count at 14, values from 15.
				List<string> strs = new List<string> { m_version.ToString(),
					m_center.X.ToString(), m_center.Y.ToString(), m_radius.ToString(), m_angle.ToString() };
				strs.AddRange(Auxi_Convert.ColorToStrings(m_clrFirst));
				strs.AddRange(Auxi_Convert.ColorToStrings(m_clrLast));
				strs.Add(m_comments.Count.ToString());
				strs.Add(m_values.Length.ToString());
				foreach (double val in m_values) {
					strs.Add(val.ToString());
				}
				regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
				for (int i = 0; i < m_comments.Count; i++) {
					m_comments[i].IntoRegistry(regkey, name + "_Comment_" + i.ToString());
				}
			} catch { }
		}
		public static CircleCommented FromRegistry(Form form, Mover mover, RegistryKey regkey, string name) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				// Rejects records older than version 621 or too short for their value count; three
				// values need at least 18 strings.
				if ((data == null) || (data.Length < 15) || (Convert.ToInt32(data[0]) < m_version) ||
				    (data.Length < 15 + Convert.ToInt32(data[14]))) {
					return null;
				}
				double [] values = new double [Convert.ToInt32(data[14])];
				for (int i = 0; i < values.Length; i++) {
					values[i] = Convert.ToDouble(data[15 + i]);
				}
				// Centre and radius are set on the fields below, because the constructor takes a
				// Point and clamps a radius of 0 up to its minimum.
				CircleCommented circle = new CircleCommented(form, mover, Point.Empty, 0, values, Auxi_Convert.ToColor(data, 5), Auxi_Convert.ToColor(data, 9));
				circle.m_center = Auxi_Convert.ToPointF(data, 1);
				circle.m_radius = Convert.ToSingle(data[3]);
				circle.m_angle = Convert.ToDouble(data[4]);
				for (int i = 0; i < Convert.ToInt32(data[13]); i++) {
					CommentToCircle cmnt = CommentToCircle.FromRegistry(form, regkey, name + "_Comment_" + i.ToString(), circle.m_center, circle.m_radius);
					if (cmnt == null) {
						// One unreadable comment discards the whole circle.
						return null;
					}
					circle.m_comments.Add(cmnt);
				}
				return circle;
			} catch { return null; }
		}
		// </methods>
	}
}
