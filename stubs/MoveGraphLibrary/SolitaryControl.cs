// Stand-in for the outside MoveGraphLibrary: a control moved with the mouse by a frame around it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class SolitaryControl : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Control m_control;
		/// <summary>
		/// Width of the sensitive frame outside the control; inside it the control gets the mouse.
		/// </summary>
		const int m_frame = 6;
		const int m_version = 618;
		// </fields>

		public SolitaryControl(Control ctrl) {
			m_control = ctrl;
		}

		public Font Font { set { m_control.Font = value; } }

		public override void DefineCover() {
			Rectangle rc = m_control.Bounds;
			rc.Inflate(m_frame, m_frame);
			cover = new Cover(new CoverNode(0, rc));
		}
		public override void Move(int dx, int dy) {
			m_control.Location += new Size(dx, dy);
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
				string [] font = Auxi_Convert.FontToStrings(m_control.Font);
				regkey.SetValue(name, new string [] {
				                	m_version.ToString(),
				                	m_control.Left.ToString(), m_control.Top.ToString(),
				                	font[0], font[1], font[2]
				                },
				                RegistryValueKind.MultiString);
			} catch { }
		}
		/// <summary>
		/// Puts the control back where it was and in its font; null when the record is missing,
		/// short or older.
		/// </summary>
		public static SolitaryControl FromRegistry(RegistryKey regkey, string name, Control ctrl) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 6) && (Convert.ToInt32(data[0]) >= m_version)) {
					Point pt = new Point(Convert.ToInt32(data[1]), Convert.ToInt32(data[2]));
					Font fnt = Auxi_Convert.ToFont(data, 3);
					ctrl.Location = pt;
					ctrl.Font = fnt;
					return new SolitaryControl(ctrl);
				}
				return null;
			} catch { return null; }
		}
	}
}
