// Stand-in for the outside MoveGraphLibrary: a text comment that keeps its place to a point.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class CommentToPoint : TextMR
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		PointF m_anchor;
		double m_angleToComment;		// radians
		double m_distance;
		Delegate_PointF m_calcMethod = null;
		bool m_useCalcMethod = false;
		const int m_version = 618;
		// </fields>

		public CommentToPoint(Form form, PointF ptAnchor, double angleDeg, double distance, string txt, Font fnt, Color clr)
			: base(form, Auxi_Geometry.PointToPoint(ptAnchor, Auxi_Convert.DegreeToRadian(angleDeg), distance), txt, fnt, 0, clr) {
			m_anchor = ptAnchor;
			m_angleToComment = Auxi_Convert.DegreeToRadian(angleDeg);
			m_distance = distance;
		}

		/// <summary>
		/// Moving the anchor does not move the comment; UpdateLocation places it.
		/// </summary>
		public PointF AnchorPoint { get { return m_anchor; } set { m_anchor = value; } }
		/// <summary>
		/// radians
		/// </summary>
		public double AngleToAnchor { get { return m_angleToComment; } }
		public double DistanceToAnchor { get { return m_distance; } }
		public bool UseCalcMethod { get { return m_useCalcMethod; } set { m_useCalcMethod = value; } }

		/// <summary>
		/// The method is stored, not called: UpdateLocation calls it.
		/// </summary>
		public void SetCalcMethod(Delegate_PointF method) {
			m_calcMethod = method;
			m_useCalcMethod = (method != null);
		}
		/// <summary>
		/// With a method in use the comment goes where the method says; otherwise it keeps its
		/// angle and distance to the anchor.
		/// </summary>
		public void UpdateLocation() {
			if (m_useCalcMethod && m_calcMethod != null) {
				Location = m_calcMethod();
				KeepPlaceToAnchor();
			} else {
				Location = Auxi_Geometry.PointToPoint(m_anchor, m_angleToComment, m_distance);
			}
		}
		void KeepPlaceToAnchor() {
			m_angleToComment = Auxi_Geometry.Line_Angle(m_anchor, Location);
			m_distance = Auxi_Geometry.Distance(m_anchor, Location);
		}
		public override void Move(int dx, int dy) {
			base.Move(dx, dy);
			KeepPlaceToAnchor();
		}

		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				List<string> strs = new List<string> { m_version.ToString(),
					m_anchor.X.ToString(), m_anchor.Y.ToString(), m_angleToComment.ToString(), m_distance.ToString(), m_useCalcMethod.ToString() };
				strs.AddRange(ViewToStrings());
				regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
			} catch { }
		}
		/// <summary>
		/// calcMethod is stored, not called; it is in use if it was when saved.
		/// </summary>
		public static CommentToPoint FromRegistry(Form form, RegistryKey regkey, string name, Delegate_PointF calcMethod) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 6 + nViewStrings) && (Convert.ToInt32(data[0]) >= m_version)) {
					CommentToPoint cmnt = new CommentToPoint(form, Auxi_Convert.ToPointF(data, 1),
					                                         Auxi_Convert.RadianToDegree(Convert.ToDouble(data[3])), Convert.ToDouble(data[4]),
					                                         data[6], form.Font, Color.Black);
					cmnt.ViewFromStrings(data, 6);
					cmnt.SetCalcMethod(calcMethod);
					cmnt.UseCalcMethod = (calcMethod != null) && Convert.ToBoolean(data[5]);
					return cmnt;
				}
				return null;
			} catch { return null; }
		}
	}
}
