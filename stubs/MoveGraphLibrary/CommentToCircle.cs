// Stand-in for the outside MoveGraphLibrary: a text comment that keeps its place to a circle.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class CommentToCircle : TextMR
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		PointF m_center;
		double m_radius;
		double m_angleFromCenter;		// radians
		/// <summary>
		/// Up to 1: a part of the radius from the centre; above 1: pixels beyond the border.
		/// </summary>
		double m_coef;
		const int m_version = 621;
		// </fields>

		public CommentToCircle(Form form, PointF center, double radius, double angleDeg, double coef, string txt, Font fnt, double textAngleDeg, Color clr)
			: base(form, center, txt, fnt, textAngleDeg, clr) {
			m_center = center;
			m_radius = radius;
			m_angleFromCenter = Auxi_Convert.DegreeToRadian(angleDeg);
			m_coef = coef;
			UpdateLocation();
		}

		public double PositionCoefficient { get { return m_coef; } }

		/// <summary>
		/// The circle moved or changed its radius: the comment keeps its angle and coefficient.
		/// </summary>
		public void CircleChanged(PointF center, double radius) {
			m_center = center;
			m_radius = radius;
			UpdateLocation();
		}
		void UpdateLocation() {
			double dist = (m_coef <= 1) ? (m_coef * m_radius) : (m_radius + m_coef);
			Location = Auxi_Geometry.PointToPoint(m_center, m_angleFromCenter, dist);
		}
		/// <summary>
		/// A dragged comment gets its angle and coefficient anew; within a pixel outside the
		/// border it counts as on the border.
		/// </summary>
		public override void Move(int dx, int dy) {
			base.Move(dx, dy);
			double dist = Auxi_Geometry.Distance(m_center, Location);
			m_angleFromCenter = Auxi_Geometry.Line_Angle(m_center, Location);
			m_coef = (dist <= m_radius + 1) ? Math.Min(dist / m_radius, 1) : (dist - m_radius);
		}

		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				List<string> strs = new List<string> { m_version.ToString(), m_angleFromCenter.ToString(), m_coef.ToString() };
				strs.AddRange(ViewToStrings());
				regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
			} catch { }
		}
		public static CommentToCircle FromRegistry(Form form, RegistryKey regkey, string name, PointF center, double radius) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 3 + nViewStrings) && (Convert.ToInt32(data[0]) >= m_version)) {
					CommentToCircle cmnt = new CommentToCircle(form, center, radius, Auxi_Convert.RadianToDegree(Convert.ToDouble(data[1])),
					                                           Convert.ToDouble(data[2]), data[3], form.Font, 0, Color.Black);
					cmnt.ViewFromStrings(data, 3);
					return cmnt;
				}
				return null;
			} catch { return null; }
		}
	}
}
