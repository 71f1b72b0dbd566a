// Stand-in for the outside MoveGraphLibrary: the base of every object a Mover can catch.
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public delegate void Delegate_NoParams();
	public delegate void Delegate_Draw(Graphics grfx);
	public delegate PointF Delegate_PointF();

	public enum Behaviour { Moveable, Assigned }
	public enum TextBasis { NW, M }
	public enum PointStr { Commas }

	public abstract class GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		static long nextID = 0;
		long m_id = ++nextID;
		bool m_visible = true;
		/// <summary>
		/// Built by DefineCover; the Mover reads it to find what is under the mouse.
		/// </summary>
		protected internal Cover cover = null;
		// </fields>

		public long ID { get { return m_id; } }
		public bool Visible { get { return m_visible; } set { m_visible = value; } }

		public abstract void DefineCover();
		public abstract void Move(int dx, int dy);
		public abstract bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher);
	}
}
