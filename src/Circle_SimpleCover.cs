using System;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;

namespace ComplexObjects
{
	/// <summary>
	/// A circle shown as sectors in proportion to the values. Node 0 is the inside (a left drag
	/// moves the circle), node 1 a thin ring on the border (a left drag resizes it); a right drag
	/// turns the sectors.
	/// </summary>
	public class Circle_SimpleCover: GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		protected PointF m_center;
		protected float  m_radius;
		protected double [] m_values;
		protected Color  m_clrFirst, m_clrLast;
		protected double m_angle = 0;		// the start of the first sector, radians
		static private int radMin = 20;
		static private int ringHalf = 4;
		double m_mouseToBorder = 0;
		double m_angleMouseInit = 0;
		double m_angleInit = 0;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public Circle_SimpleCover(PointF center, float radius, double [] values, Color clrFirst, Color clrLast) {
			m_center = center;
			m_radius = Math.Max(radMin, radius);
			m_values = values;
			m_clrFirst = clrFirst;
			m_clrLast = clrLast;
		}
		// </constructor>

		// <properties>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public PointF Center { get { return m_center; } }
		public float Radius { get { return m_radius; } }
		// </properties>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		public void Draw(Graphics grfx) {
			double sum = 0;
			foreach (double val in m_values) {
				sum += val;
			}
			double angle = m_angle;
			for (int i = 0; i < m_values.Length; i++) {
				double sweep = 2 * Math.PI * m_values[i] / sum;
				double coef = (m_values.Length > 1) ? ((double) i / (m_values.Length - 1)) : 0;
				using (SolidBrush brush = new SolidBrush(Auxi_Colours.IntermediateClr(coef, m_clrFirst, m_clrLast))) {
					// the screen's angles go clockwise
					grfx.FillPie(brush, m_center.X - m_radius, m_center.Y - m_radius, 2 * m_radius, 2 * m_radius,
					             -Convert.ToSingle(Auxi_Convert.RadianToDegree(angle)), -Convert.ToSingle(Auxi_Convert.RadianToDegree(sweep)));
				}
				angle += sweep;
			}
		}
		public override void DefineCover() {
			// the inside is tried first, so the second circle is caught only on the ring
			cover = new Cover(new CoverNode [] { new CoverNode(0, m_center, m_radius - ringHalf),
			                                     new CoverNode(1, m_center, m_radius + ringHalf) });
		}
		public override void Move(int dx, int dy) {
			m_center += new Size(dx, dy);
		}
		// the form calls them at the press, so that a drag is measured from there
		public void StartResizing(Point ptMouse) {
			m_mouseToBorder = m_radius - Auxi_Geometry.Distance(m_center, ptMouse);
		}
		public void StartRotation(Point ptMouse) {
			m_angleMouseInit = Auxi_Geometry.Line_Angle(m_center, ptMouse);
			m_angleInit = m_angle;
		}
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			bool ret = false;
			if (catcher == MouseButtons.Left) {
				if (i == 0) {
					Move(dx, dy);
					ret = true;
				} else {
					float radius = Convert.ToSingle(Math.Max(radMin, Auxi_Geometry.Distance(m_center, ptM) + m_mouseToBorder));
					ret = (radius != m_radius);
					m_radius = radius;
				}
			} else if (catcher == MouseButtons.Right) {
				m_angle = m_angleInit + Auxi_Geometry.Line_Angle(m_center, ptM) - m_angleMouseInit;
				ret = true;
			}
			return ret;
		}
		// </methods>
	}
}
