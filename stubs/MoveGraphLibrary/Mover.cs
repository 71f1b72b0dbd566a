// Stand-in for the outside MoveGraphLibrary: catches objects by their covers and moves them
// with the mouse.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class Mover
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		List<GraphicalObject> m_objects = new List<GraphicalObject>();
		GraphicalObject m_caught = null;
		GraphicalObject m_wasCaught = null;
		int m_iObject = -1;
		int m_iNode = -1;
		MouseButtons m_catcher = MouseButtons.None;
		Point m_ptLast;
		// </fields>

		public Mover(Form form) { m_form = form; }

		public GraphicalObject CaughtSource { get { return m_caught; } }
		public int CaughtNode { get { return m_iNode; } }
		public GraphicalObject WasCaughtSource { get { return m_wasCaught; } }

		public void Clear() { m_objects.Clear(); }
		public void Add(GraphicalObject go) { Insert(m_objects.Count, go); }
		/// <summary>
		/// Index 0 is tried first when catching.
		/// </summary>
		public void Insert(int i, GraphicalObject go) {
			go.DefineCover();
			m_objects.Insert(i, go);
		}

		public bool Catch(Point pt, MouseButtons catcher) {
			for (int i = 0; i < m_objects.Count; i++) {
				int iNode = NodeUnder(m_objects[i], pt);
				if (iNode >= 0) {
					m_caught = m_objects[i];
					m_iObject = i;
					m_iNode = iNode;
					m_catcher = catcher;
					m_ptLast = pt;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// While something is caught, its node is moved by the shift since the last point;
		/// otherwise only the cursor of the node under the mouse is shown.
		/// </summary>
		public bool Move(Point pt) {
			if (m_caught == null) {
				Cursor cursor = Cursors.Default;
				foreach (GraphicalObject go in m_objects) {
					int iNode = NodeUnder(go, pt);
					if (iNode >= 0) {
						cursor = go.cover[iNode].Cursor;
						break;
					}
				}
				if (m_form.Cursor != cursor) {
					m_form.Cursor = cursor;
				}
				return false;
			}
			int dx = pt.X - m_ptLast.X;
			int dy = pt.Y - m_ptLast.Y;
			m_ptLast = pt;
			if (m_caught.cover[m_iNode].Behaviour != Behaviour.Assigned &&
			    m_caught.MoveNode(m_iNode, dx, dy, pt, m_catcher)) {
				m_caught.DefineCover();
			}
			return true;
		}
		public bool Release() {
			int iObject, iNode;
			return Release(out iObject, out iNode);
		}
		/// <summary>
		/// Ends a catch; every cover is rebuilt, as a move may have shifted objects that
		/// depend on the moved one.
		/// </summary>
		public bool Release(out int iObject, out int iNode) {
			iObject = m_iObject;
			iNode = m_iNode;
			if (m_caught == null) {
				return false;
			}
			m_wasCaught = m_caught;
			m_caught = null;
			m_iObject = -1;
			m_iNode = -1;
			foreach (GraphicalObject go in m_objects) {
				go.DefineCover();
			}
			return true;
		}

		static int NodeUnder(GraphicalObject go, Point pt) {
			return (go.cover == null) ? -1 : go.cover.NodeByPoint(pt);
		}
	}
}
