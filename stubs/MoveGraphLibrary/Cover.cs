// Stand-in for the outside MoveGraphLibrary: the sensitive areas (nodes) of a graphical object.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class Cover
	{
		CoverNode [] m_nodes;

		public Cover(CoverNode node) : this(new CoverNode[] { node }) { }
		public Cover(CoverNode [] nodes) { m_nodes = nodes; }

		public int NodesCount { get { return m_nodes.Length; } }
		public CoverNode this[int i] { get { return m_nodes[i]; } }

		/// <summary>
		/// The first node, in the cover's order, that holds the point; -1 if none.
		/// </summary>
		public int NodeByPoint(Point pt) {
			for (int i = 0; i < m_nodes.Length; i++) {
				if (m_nodes[i].Contains(pt)) {
					return i;
				}
			}
			return -1;
		}
	}

	public class CoverNode
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		PointF m_center;
		float m_radius = -1;		// >= 0 for a circle
		PointF [] m_polygon;		// corners of a rectangle or polygon
		Behaviour m_behaviour;
		Cursor m_cursor;
		// </fields>

		/// <summary>
		/// i is the node's place in its cover, which the cover's order already gives.
		/// </summary>
		public CoverNode(int i, PointF center, float radius) {
			m_center = center;
			m_radius = radius;
			m_behaviour = Behaviour.Moveable;
			m_cursor = Cursors.SizeAll;
		}
		public CoverNode(int i, Rectangle rc) : this(i, rc, Behaviour.Moveable, Cursors.SizeAll) { }
		public CoverNode(int i, Rectangle rc, Behaviour behaviour, Cursor cursor)
			: this(i, new PointF[] { rc.Location, new PointF(rc.Right, rc.Top), new PointF(rc.Right, rc.Bottom), new PointF(rc.Left, rc.Bottom) }, behaviour, cursor) { }
		public CoverNode(int i, PointF [] corners, Behaviour behaviour, Cursor cursor) {
			m_polygon = corners;
			m_behaviour = behaviour;
			m_cursor = cursor;
		}

		public Behaviour Behaviour { get { return m_behaviour; } }
		public Cursor Cursor { get { return m_cursor; } }

		public bool Contains(PointF pt) {
			if (m_polygon == null) {
				return Auxi_Geometry.Distance(m_center, pt) <= m_radius;
			}
			if (m_polygon.Length == 4 && m_polygon[0].Y == m_polygon[1].Y && m_polygon[1].X == m_polygon[2].X) {
				return m_polygon[0].X <= pt.X && pt.X <= m_polygon[2].X && m_polygon[0].Y <= pt.Y && pt.Y <= m_polygon[2].Y;
			}
			// ray casting for a turned rectangle or any polygon
			bool inside = false;
			for (int i = 0, j = m_polygon.Length - 1; i < m_polygon.Length; j = i++) {
				PointF a = m_polygon[i], b = m_polygon[j];
				if ((a.Y > pt.Y) != (b.Y > pt.Y) && pt.X < (b.X - a.X) * (pt.Y - a.Y) / (b.Y - a.Y) + a.X) {
					inside = !inside;
				}
			}
			return inside;
		}
	}
}
