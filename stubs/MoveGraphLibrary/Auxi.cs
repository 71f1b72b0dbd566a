// Stand-in for the outside MoveGraphLibrary: its static helpers, only those the program calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public static class Auxi_Geometry
	{
		public static Size RoundMeasureString(Form form, string str, Font fnt) {
			using (Graphics grfx = form.CreateGraphics()) {
				return Size.Round(grfx.MeasureString(str, fnt));
			}
		}
		public static Point Middle(Rectangle rc) {
			return new Point(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
		}
		public static double Distance(PointF pt0, PointF pt1) {
			double dx = pt1.X - pt0.X;
			double dy = pt1.Y - pt0.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}
		/// <summary>
		/// Angle (radians) of the line from ptFrom to ptTo; counter-clockwise on the screen is
		/// positive.
		/// </summary>
		public static double Line_Angle(PointF ptFrom, PointF ptTo) {
			return Math.Atan2(ptFrom.Y - ptTo.Y, ptTo.X - ptFrom.X);
		}
		public static PointF PointOnLine(PointF pt0, PointF pt1, double k) {
			return new PointF(Convert.ToSingle(pt0.X + k * (pt1.X - pt0.X)), Convert.ToSingle(pt0.Y + k * (pt1.Y - pt0.Y)));
		}
		/// <summary>
		/// The point at the angle (radians) and distance from pt.
		/// </summary>
		public static PointF PointToPoint(PointF pt, double angle, double dist) {
			return new PointF(Convert.ToSingle(pt.X + dist * Math.Cos(angle)), Convert.ToSingle(pt.Y - dist * Math.Sin(angle)));
		}
	}

	public static class Auxi_Convert
	{
		public static PointF ToPointF(string [] strs, int iStart) {
			return new PointF(Convert.ToSingle(strs[iStart]), Convert.ToSingle(strs[iStart + 1]));
		}
		public static Size ToSize(string [] strs, int iStart) {
			return new Size(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]));
		}
		/// <summary>
		/// A, R, G, B
		/// </summary>
		public static Color ToColor(string [] strs, int iStart) {
			return Color.FromArgb(Convert.ToInt32(strs[iStart]), Convert.ToInt32(strs[iStart + 1]),
			                      Convert.ToInt32(strs[iStart + 2]), Convert.ToInt32(strs[iStart + 3]));
		}
		/// <summary>
		/// A, R, G, B, width, dash style
		/// </summary>
		public static Pen ToPen(string [] strs, int iStart) {
			Pen pen = new Pen(ToColor(strs, iStart), Convert.ToSingle(strs[iStart + 4]));
			pen.DashStyle = (DashStyle) Convert.ToInt32(strs[iStart + 5]);
			return pen;
		}
		/// <summary>
		/// name, size in points, style
		/// </summary>
		public static Font ToFont(string [] strs, int iStart) {
			return new Font(strs[iStart], Convert.ToSingle(strs[iStart + 1]), (FontStyle) Convert.ToInt32(strs[iStart + 2]));
		}
		public static string [] FontToStrings(Font fnt) {
			return new string [] { fnt.Name, fnt.SizeInPoints.ToString(), ((int) fnt.Style).ToString() };
		}
		public static string [] ColorToStrings(Color clr) {
			return new string [] { clr.A.ToString(), clr.R.ToString(), clr.G.ToString(), clr.B.ToString() };
		}
		public static string PointToStr(PointF pt, PointStr format) {
			return pt.X.ToString() + ", " + pt.Y.ToString();
		}
		public static double RadianToDegree(double angle) {
			return angle * 180 / Math.PI;
		}
		public static double DegreeToRadian(double angle) {
			return angle * Math.PI / 180;
		}
	}

	public static class Auxi_IO
	{
		public static void Write_Color(BinaryWriter bw, Color clr) {
			bw.Write(clr.ToArgb());
		}
		public static Color Read_Color(BinaryReader br) {
			return Color.FromArgb(br.ReadInt32());
		}
		public static void Write_Pen(BinaryWriter bw, Pen pen) {
			Write_Color(bw, pen.Color);
			bw.Write(pen.Width);
			bw.Write((int) pen.DashStyle);
		}
		public static Pen Read_Pen(BinaryReader br) {
			Pen pen = new Pen(Read_Color(br), br.ReadSingle());
			pen.DashStyle = (DashStyle) br.ReadInt32();
			return pen;
		}
		public static void Write_Font(BinaryWriter bw, Font fnt) {
			bw.Write(fnt.Name);
			bw.Write(fnt.SizeInPoints);
			bw.Write((int) fnt.Style);
		}
		public static Font Read_Font(BinaryReader br) {
			return new Font(br.ReadString(), br.ReadSingle(), (FontStyle) br.ReadInt32());
		}
	}

	public static class Auxi_Colours
	{
		/// <summary>
		/// coef 0 gives clr0, coef 1 gives clr1, the values between mix them.
		/// </summary>
		public static Color IntermediateClr(double coef, Color clr0, Color clr1) {
			return Color.FromArgb(Mix(coef, clr0.A, clr1.A), Mix(coef, clr0.R, clr1.R), Mix(coef, clr0.G, clr1.G), Mix(coef, clr0.B, clr1.B));
		}
		static int Mix(double coef, int c0, int c1) {
			return Convert.ToInt32(c0 + coef * (c1 - c0));
		}
	}

	public static class Auxi_Drawing
	{
		public static void FillEllipse(Graphics grfx, PointF center, float radius, Color clr) {
			using (SolidBrush brush = new SolidBrush(clr)) {
				grfx.FillEllipse(brush, center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
			}
		}
		/// <summary>
		/// The text turned by angleDeg (counter-clockwise) about pt; pt is its top-left corner
		/// (NW) or its middle (M).
		/// </summary>
		public static void DrawText(Graphics grfx, string txt, Font fnt, double angleDeg, Color clr, PointF pt, TextBasis basis) {
			GraphicsState state = grfx.Save();
			grfx.TranslateTransform(pt.X, pt.Y);
			grfx.RotateTransform(-Convert.ToSingle(angleDeg));
			PointF ptText = new PointF(0, 0);
			if (basis == TextBasis.M) {
				SizeF size = grfx.MeasureString(txt, fnt);
				ptText = new PointF(-size.Width / 2, -size.Height / 2);
			}
			using (SolidBrush brush = new SolidBrush(clr)) {
				grfx.DrawString(txt, fnt, brush, ptText);
			}
			grfx.Restore(state);
		}
	}

	public static class Auxi_Common
	{
		/// <summary>
		/// Location for a form that stands beside ptScreen, distance away to its right and below,
		/// moved back inside the screen where it does not fit.
		/// </summary>
		public static Point FormPosition(Form form, Point ptScreen, int distance) {
			Rectangle rcScreen = Screen.FromPoint(ptScreen).WorkingArea;
			int x = ptScreen.X + distance;
			int y = ptScreen.Y + distance;
			if (x + form.Width > rcScreen.Right) {
				x = Math.Max(rcScreen.Left, ptScreen.X - distance - form.Width);
			}
			if (y + form.Height > rcScreen.Bottom) {
				y = Math.Max(rcScreen.Top, rcScreen.Bottom - form.Height);
			}
			return new Point(x, y);
		}
	}

	public static class Auxi_DLL_Internal
	{
		/// <summary>
		/// The program's registry path under HKEY_CURRENT_USER, named by its executable; ends in '\'.
		/// </summary>
		public static string PathDefinedByExecutable() {
			return "Software\\" + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + "\\";
		}
	}

	public class Spaces
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		int m_side, m_top, m_btm, m_horFrames, m_verFrames, m_verMin;
		// </fields>

		public Spaces(Form form) : this(form, form.Font) { }
		/// <summary>
		/// Gaps grow with the height of the font used on the form.
		/// </summary>
		public Spaces(Form form, Font fnt) {
			int h = fnt.Height;
			m_side = Math.Max(12, h * 3 / 4);
			m_top = m_side;
			m_btm = m_side;
			m_horFrames = Math.Max(12, h * 3 / 4);
			m_verFrames = Math.Max(10, h / 2);
			m_verMin = Math.Max(4, h / 4);
		}

		public int FormSideSpace { get { return m_side; } }
		public int FormTopSpace { get { return m_top; } }
		public int FormBtmSpace { get { return m_btm; } }
		public int Hor_betweenFrames { get { return m_horFrames; } }
		public int Ver_betweenFrames { get { return m_verFrames; } }
		public int VerMin { get { return m_verMin; } }
	}
}
