// Stand-in for the outside MoveGraphLibrary: a text panel that moves with the mouse and is not turned.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class TextM : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		string m_text;
		Font m_font;
		Color m_color;
		bool m_showFrame;
		bool m_showBackground;
		Color m_backColor;
		protected Point ptLT;
		protected int nW, nH;
		/// <summary>
		/// Margins added to the measured text; the text stands at ptLT + (wAdd / 3, hAdd / 2).
		/// </summary>
		protected int wAdd = 12, hAdd = 8;
		const int m_version = 618;
		// </fields>

		public TextM(Form form, Point pt, string txt, Font fnt, Color clr, bool show_frame, bool show_background, Color back) {
			m_form = form;
			ptLT = pt;
			m_text = txt;
			m_font = fnt;
			m_color = clr;
			m_showFrame = show_frame;
			m_showBackground = show_background;
			m_backColor = back;
			CalcSizes(form, txt, fnt);
		}

		public Form ParentForm { get { return m_form; } }
		public Point Location { get { return ptLT; } set { ptLT = value; } }
		public string Text { get { return m_text; } set { m_text = value; CalcSizes(m_form, m_text, m_font); } }
		public Font Font { get { return m_font; } set { m_font = value; CalcSizes(m_form, m_text, m_font); } }
		public Color Color { get { return m_color; } set { m_color = value; } }
		public bool ShowFrame { get { return m_showFrame; } set { m_showFrame = value; } }
		public bool ShowBackground { get { return m_showBackground; } set { m_showBackground = value; } }
		public Color BackColor { get { return m_backColor; } set { m_backColor = value; } }
		public Rectangle Area { get { return new Rectangle(ptLT.X, ptLT.Y, nW, nH); } }
		public int Width { get { return nW; } }
		public int Height { get { return nH; } }

		protected void CalcSizes(Form form, string txt, Font fnt) {
			Size size = Auxi_Geometry.RoundMeasureString(form, txt, fnt);
			nW = size.Width + wAdd;
			nH = size.Height + hAdd;
		}

		public override void DefineCover() {
			cover = new Cover(new CoverNode(0, Area));
		}
		public override void Move(int dx, int dy) {
			ptLT += new Size(dx, dy);
		}
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			if (catcher == MouseButtons.Left) {
				Move(dx, dy);
				return true;
			}
			return false;
		}

		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				string [] font = Auxi_Convert.FontToStrings(m_font);
				string [] clr = Auxi_Convert.ColorToStrings(m_color);
				string [] back = Auxi_Convert.ColorToStrings(m_backColor);
				regkey.SetValue(name, new string [] {
				                	m_version.ToString(),
				                	ptLT.X.ToString(), ptLT.Y.ToString(),
				                	m_text,
				                	font[0], font[1], font[2],
				                	clr[0], clr[1], clr[2], clr[3],
				                	m_showFrame.ToString(), m_showBackground.ToString(),
				                	back[0], back[1], back[2], back[3],
				                	Visible.ToString()
				                },
				                RegistryValueKind.MultiString);
			} catch { }
		}
		public static TextM FromRegistry(Form form, RegistryKey regkey, string name) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 18) && (Convert.ToInt32(data[0]) >= m_version)) {
					TextM textm = new TextM(form, Point.Round(Auxi_Convert.ToPointF(data, 1)), data[3], Auxi_Convert.ToFont(data, 4),
					                        Auxi_Convert.ToColor(data, 7), Convert.ToBoolean(data[11]), Convert.ToBoolean(data[12]),
					                        Auxi_Convert.ToColor(data, 13));
					textm.Visible = Convert.ToBoolean(data[17]);
					return textm;
				}
				return null;
			} catch { return null; }
		}
		// parameters <-> file
		public void IntoFile(BinaryWriter bw) {
			bw.Write(m_version);
			bw.Write(ptLT.X);
			bw.Write(ptLT.Y);
			bw.Write(m_text);
			Auxi_IO.Write_Font(bw, m_font);
			Auxi_IO.Write_Color(bw, m_color);
			bw.Write(m_showFrame);
			bw.Write(m_showBackground);
			Auxi_IO.Write_Color(bw, m_backColor);
			bw.Write(Visible);
		}
		public static TextM FromFile(Form form, BinaryReader br) {
			if (br.ReadInt32() != m_version) {
				return null;
			}
			Point pt = new Point(br.ReadInt32(), br.ReadInt32());
			string txt = br.ReadString();
			Font fnt = Auxi_IO.Read_Font(br);
			Color clr = Auxi_IO.Read_Color(br);
			bool frame = br.ReadBoolean();
			bool back = br.ReadBoolean();
			TextM textm = new TextM(form, pt, txt, fnt, clr, frame, back, Auxi_IO.Read_Color(br));
			textm.Visible = br.ReadBoolean();
			return textm;
		}
	}
}
