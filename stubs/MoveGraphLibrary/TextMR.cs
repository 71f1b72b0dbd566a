// Stand-in for the outside MoveGraphLibrary: a text that moves and turns with the mouse.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	public class TextMR : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		string m_text;
		Font m_font;
		Color m_color;
		PointF m_location;		// the middle of the text
		double m_angle;			// radians, counter-clockwise
		SizeF m_size;
		// </fields>

		protected TextMR(Form form, PointF pt, string txt, Font fnt, double angleDeg, Color clr) {
			m_form = form;
			m_location = pt;
			m_text = txt ?? "";
			m_font = fnt;
			m_angle = Auxi_Convert.DegreeToRadian(angleDeg);
			m_color = clr;
			m_size = Auxi_Geometry.RoundMeasureString(form, m_text, m_font);
		}

		public string Text { get { return m_text; } set { m_text = value ?? ""; Resize(); } }
		public Font Font { get { return m_font; } set { m_font = value; Resize(); } }
		public Color Color { get { return m_color; } set { m_color = value; } }
		/// <summary>
		/// The text is centred on this point and turns about it.
		/// </summary>
		public PointF Location { get { return m_location; } set { m_location = value; DefineCover(); } }
		/// <summary>
		/// The smallest rectangle in whole pixels that holds the turned text.
		/// </summary>
		public Rectangle RectAround {
			get {
				PointF [] corners = Corners();
				float left = corners[0].X, right = left, top = corners[0].Y, bottom = top;
				foreach (PointF pt in corners) {
					left = Math.Min(left, pt.X);
					right = Math.Max(right, pt.X);
					top = Math.Min(top, pt.Y);
					bottom = Math.Max(bottom, pt.Y);
				}
				return Rectangle.FromLTRB((int) Math.Floor(left), (int) Math.Floor(top), (int) Math.Ceiling(right), (int) Math.Ceiling(bottom));
			}
		}

		void Resize() {
			m_size = Auxi_Geometry.RoundMeasureString(m_form, m_text, m_font);
			DefineCover();
		}
		PointF [] Corners() {
			double cos = Math.Cos(m_angle), sin = Math.Sin(m_angle);
			float w = m_size.Width / 2, h = m_size.Height / 2;
			List<PointF> corners = new List<PointF>();
			foreach (PointF pt in new PointF [] { new PointF(-w, -h), new PointF(w, -h), new PointF(w, h), new PointF(-w, h) }) {
				corners.Add(new PointF(Convert.ToSingle(m_location.X + pt.X * cos + pt.Y * sin),
				                       Convert.ToSingle(m_location.Y - pt.X * sin + pt.Y * cos)));
			}
			return corners.ToArray();
		}

		public void Draw(Graphics grfx) {
			Auxi_Drawing.DrawText(grfx, m_text, m_font, Auxi_Convert.RadianToDegree(m_angle), m_color, m_location, TextBasis.M);
		}
		public override void DefineCover() {
			cover = new Cover(new CoverNode(0, Corners(), Behaviour.Moveable, Cursors.SizeAll));
		}
		public override void Move(int dx, int dy) {
			m_location += new SizeF(dx, dy);
		}
		/// <summary>
		/// A left drag moves the text, a right drag turns it about its Location.
		/// </summary>
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			if (catcher == MouseButtons.Left) {
				Move(dx, dy);
				return true;
			}
			if (catcher == MouseButtons.Right) {
				m_angle += Auxi_Geometry.Line_Angle(m_location, ptM) - Auxi_Geometry.Line_Angle(m_location, new PointF(ptM.X - dx, ptM.Y - dy));
				return true;
			}
			return false;
		}

		// the view parameters, for the registry records of the derived classes
		protected string [] ViewToStrings() {
			string [] font = Auxi_Convert.FontToStrings(m_font);
			string [] clr = Auxi_Convert.ColorToStrings(m_color);
			return new string [] { m_text, font[0], font[1], font[2], clr[0], clr[1], clr[2], clr[3], m_angle.ToString(), Visible.ToString() };
		}
		protected const int nViewStrings = 10;
		protected void ViewFromStrings(string [] strs, int iStart) {
			m_text = strs[iStart];
			m_font = Auxi_Convert.ToFont(strs, iStart + 1);
			m_color = Auxi_Convert.ToColor(strs, iStart + 4);
			m_angle = Convert.ToDouble(strs[iStart + 8]);
			Visible = Convert.ToBoolean(strs[iStart + 9]);
			Resize();
		}
	}
}
