// Stand-in for the outside MoveGraphLibrary: a control with a movable caption to its right.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class CommentedControlLTP : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		Control m_control;
		string m_text;
		Font m_font;
		Size m_size;			// measured caption
		/// <summary>
		/// The caption's top-left from the control's location, so the caption follows the control
		/// whoever moves it.
		/// </summary>
		Size m_offset;
		const int m_gap = 4;
		/// <summary>
		/// Width of the sensitive frame outside the control; inside it the control gets the mouse.
		/// </summary>
		const int m_frame = 6;
		const int m_version = 618;
		// </fields>

		/// <summary>
		/// The caption stands to the right of the control, vertically centred on it.
		/// </summary>
		public CommentedControlLTP(Form form, Control ctrl, string text, Font fnt) {
			m_form = form;
			m_control = ctrl;
			m_text = text;
			m_font = fnt;
			m_size = Auxi_Geometry.RoundMeasureString(form, text, fnt);
			m_offset = new Size(ctrl.Width + m_gap, (ctrl.Height - m_size.Height) / 2);
		}

		public Rectangle RectAround { get { return Rectangle.Union(m_control.Bounds, CaptionArea); } }
		/// <summary>
		/// The caption is measured again; its offset from the control stays.
		/// </summary>
		public Font Font {
			set {
				m_font = value;
				m_size = Auxi_Geometry.RoundMeasureString(m_form, m_text, m_font);
				DefineCover();
			}
		}

		Rectangle CaptionArea { get { return new Rectangle(m_control.Location + m_offset, m_size); } }

		public void Draw(Graphics grfx) {
			Auxi_Drawing.DrawText(grfx, m_text, m_font, 0, m_form.ForeColor, CaptionArea.Location, TextBasis.NW);
		}
		/// <summary>
		/// Node 0 is the caption, node 1 the frame just outside the control.
		/// </summary>
		public override void DefineCover() {
			Rectangle rc = m_control.Bounds;
			rc.Inflate(m_frame, m_frame);
			cover = new Cover(new CoverNode [] { new CoverNode(0, CaptionArea), new CoverNode(1, rc) });
		}
		public override void Move(int dx, int dy) {
			m_control.Location += new Size(dx, dy);
		}
		/// <summary>
		/// A left drag of the caption moves it alone; of the frame, the control with its caption.
		/// </summary>
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			if (catcher != MouseButtons.Left) {
				return false;
			}
			if (i == 0) {
				m_offset += new Size(dx, dy);
			} else {
				Move(dx, dy);
			}
			return true;
		}

		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				string [] font = Auxi_Convert.FontToStrings(m_font);
				regkey.SetValue(name, new string [] {
				                	m_version.ToString(),
				                	m_control.Left.ToString(), m_control.Top.ToString(),
				                	m_offset.Width.ToString(), m_offset.Height.ToString(),
				                	m_text,
				                	font[0], font[1], font[2]
				                },
				                RegistryValueKind.MultiString);
			} catch { }
		}
		/// <summary>
		/// Puts the control back where it was and restores its caption; null when the record is
		/// missing, short or older.
		/// </summary>
		public static CommentedControlLTP FromRegistry(Form form, RegistryKey regkey, string name, Control ctrl) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 9) && (Convert.ToInt32(data[0]) >= m_version)) {
					Point pt = new Point(Convert.ToInt32(data[1]), Convert.ToInt32(data[2]));
					Size offset = new Size(Convert.ToInt32(data[3]), Convert.ToInt32(data[4]));
					CommentedControlLTP cc = new CommentedControlLTP(form, ctrl, data[5], Auxi_Convert.ToFont(data, 6));
					ctrl.Location = pt;
					cc.m_offset = offset;
					return cc;
				}
				return null;
			} catch { return null; }
		}
	}
}
