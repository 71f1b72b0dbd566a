/*
 * A filled circle with a center, a radius clamped to 3..12 and a color, which a Mover can drag
 * with the left button through the GraphicalObject overrides. Its cover is a single circular node
 * that is rebuilt whenever the center or radius changes. IntoRegistry and FromRegistry store and
 * rebuild the spot as eight strings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace ComplexObjects
{
	public class Spot: GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		PointF m_center;
		int    m_version = 618;
		int    m_radius = 5;
		Color  m_color = Color.Red;
		static private int radMin = 3;
		static private int radMax = 12;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public Spot(PointF ptC, int radius, Color color) {
			m_center   = ptC;
			// Clamps the radius to radMin..radMax, so 20 becomes 12 and 1 becomes 3.
			m_radius = Math.Min(Math.Max(radMin, radius), radMax);
			m_color = color;
		}
		public Spot(PointF ptC, int radius):this(ptC,radius, Color.Red) { }
		public Spot(PointF ptC, Color color): this(ptC, 5, color) { }
		public Spot(PointF ptC): this(ptC, 5, Color.Red) { }
		public Spot(double fx, double fy): this(new PointF(Convert.ToSingle(fx),Convert.ToSingle(fy)), 5, Color.Red) { }
		public Spot(Point ptC, int radius, Color color) {
			m_center   = ptC;
			m_radius = Math.Min(Math.Max(radMin, radius), radMax);
			m_color = color;
		}
		public Spot(Point ptC, int radius):this(ptC,radius, Color.Red) { }
		public Spot(Point ptC, Color color): this(ptC, 5, color) { }
		public Spot(Point ptC): this(ptC, 5, Color.Red) { }
		public Spot(int cx, int cy): this(new PointF(cx,cy), 5, Color.Red) { }

		// copy view parameters
		public void CopyView(Spot src) {
			this.m_radius = src.Radius;
			this.m_color = src.Color;
			// Rebuilds the cover so the catchable area follows the new radius.
			DefineCover();
		}
		// </constructor>

		// <properties>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public RectangleF RectAround { get { return new RectangleF(m_center.X - m_radius,m_center.Y - m_radius,2*m_radius,2*m_radius); } }
		public PointF Center { get { return m_center; } set { m_center = value; DefineCover(); } }
		public int Radius { get { return m_radius; } set { m_radius = Math.Min(Math.Max(radMin, value), radMax); DefineCover();} }
		public static int MinRadius { get { return radMin; } }
		public static int MaxRadius { get { return radMax; } }
		public Color Color { get { return m_color; } set { m_color = value; } }
		// </properties>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		public void Draw(Graphics grfx) {
			Auxi_Drawing.FillEllipse(grfx, m_center, m_radius, m_color);
		}
		public override void DefineCover() {
			// One circular node, never smaller than radius 5, so a spot of radius 3 can still be
			// caught within 5 pixels.
			cover = new Cover(new CoverNode(0,m_center,Math.Max(m_radius, 5)));
		}
		public override void Move(int dx, int dy) {
			// Adding a Size to a PointF shifts the center by (dx,dy).
			m_center += new Size(dx,dy);
		}
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher){
			bool ret = false;
			// Only the left button moves the spot; a right press leaves it in place, so it can be
			// used as a click.
			if (catcher == MouseButtons.Left) {
				Move(dx,dy);
				ret = true;
			}
			return ret;
		}
		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				// Stores eight strings: version, X, Y, radius, then A, R, G and B of the color.
				regkey.SetValue(name, new string[] { 
				                	m_version.ToString(),
				                	this.m_center.X.ToString(),this.m_center.Y.ToString(),
				                	this.m_radius.ToString(),
				                	this.m_color.A.ToString(),
				                	this.m_color.R.ToString(),
				                	this.m_color.G.ToString(),
				                	this.m_color.B.ToString(),
				                },
				                RegistryValueKind.MultiString);
			} catch {	}
		}
		public static Spot FromRegistry(RegistryKey regkey, string name) {
			try {
				string[] data = (string[])regkey.GetValue(name);
				// Needs at least eight strings and a version of at least 618; it reads the point
				// from index 1, the radius from 3 and the color from 4. The constructor clamps the
				// radius again, and any parsing error returns null.
				if ((data != null)&&(data.Length >= 8) && (Convert.ToInt32(data[0]) >= 618)) {
					Spot ret = new Spot(Auxi_Convert.ToPointF(data, 1),
					                    Convert.ToInt32(data[3]),
					                    Auxi_Convert.ToColor(data, 4));
					return ret;
				}
				return null;
			} catch {	return null;	}
		}
		// </methods>
	}
}
