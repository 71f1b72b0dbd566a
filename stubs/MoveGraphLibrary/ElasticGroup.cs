// Stand-in for the outside MoveGraphLibrary: a titled frame that follows the elements inside it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class ElasticGroupElement
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Control m_control = null;
		SolitaryControl m_solitary = null;
		CommentedControlLTP m_commented = null;
		// </fields>

		public ElasticGroupElement(Control ctrl) {
			m_control = ctrl;
			m_solitary = new SolitaryControl(ctrl);
		}
		public ElasticGroupElement(CommentedControlLTP cc) {
			m_commented = cc;
		}

		internal CommentedControlLTP Commented { get { return m_commented; } }
		/// <summary>
		/// The object that moves this element with the mouse.
		/// </summary>
		internal GraphicalObject Object { get { return (m_commented != null) ? (GraphicalObject) m_commented : m_solitary; } }
		internal Rectangle Area { get { return (m_commented != null) ? m_commented.RectAround : m_control.Bounds; } }

		internal void Move(int dx, int dy) {
			Object.Move(dx, dy);
		}
		internal void IntoRegistry(RegistryKey regkey, string name) {
			if (m_commented != null) {
				m_commented.IntoRegistry(regkey, name);
			} else {
				m_solitary.IntoRegistry(regkey, name);
			}
		}
	}

	public class ElasticGroup : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Form m_form;
		ElasticGroupElement [] m_elements;
		string m_title;
		Font m_font;
		Size m_titleSize;
		/// <summary>
		/// Space between the elements and the frame; also the indent of the title.
		/// </summary>
		const int m_margin = 12;
		const int m_version = 618;
		// </fields>

		public ElasticGroup(Form form, ElasticGroupElement [] elements, string title, Font fnt) {
			m_form = form;
			m_elements = elements;
			m_title = title;
			m_font = fnt;
			m_titleSize = Auxi_Geometry.RoundMeasureString(form, title, fnt);
		}

		/// <summary>
		/// Moves all the elements so that the frame's top-left is here.
		/// </summary>
		public Point Location {
			set {
				Rectangle rc = FrameArea;
				Move(value.X - rc.Left, value.Y - rc.Top);
			}
		}
		/// <summary>
		/// Built from the current areas of the elements, with margins and room for the title at
		/// the top; wide enough for the title.
		/// </summary>
		public Rectangle FrameArea {
			get {
				Rectangle rc = m_elements[0].Area;
				for (int i = 1; i < m_elements.Length; i++) {
					rc = Rectangle.Union(rc, m_elements[i].Area);
				}
				int left = rc.Left - m_margin;
				int right = Math.Max(rc.Right + m_margin, left + m_titleSize.Width + 2 * m_margin);
				return Rectangle.FromLTRB(left, rc.Top - m_titleSize.Height - m_margin / 2, right, rc.Bottom + m_margin);
			}
		}
		/// <summary>
		/// The title font and the caption font of every commented element.
		/// </summary>
		public Font Font {
			set {
				m_font = value;
				foreach (ElasticGroupElement element in m_elements) {
					if (element.Commented != null) {
						element.Commented.Font = value;
					}
				}
				Update();
			}
		}

		/// <summary>
		/// The group at pos, and each element's object in front of it.
		/// </summary>
		public void IntoMover(Mover mover, int pos) {
			mover.Insert(pos, this);
			foreach (ElasticGroupElement element in m_elements) {
				mover.Insert(pos, element.Object);
			}
		}
		public void Update() {
			m_titleSize = Auxi_Geometry.RoundMeasureString(m_form, m_title, m_font);
			DefineCover();
		}
		/// <summary>
		/// The frame with the title on its top line, and the captions of the commented elements.
		/// </summary>
		public void Draw(Graphics grfx) {
			Rectangle rc = FrameArea;
			int yLine = rc.Top + m_titleSize.Height / 2;
			grfx.DrawRectangle(SystemPens.ControlDark, rc.Left, yLine, rc.Width, rc.Bottom - yLine);
			Rectangle rcTitle = new Rectangle(new Point(rc.Left + m_margin, rc.Top), m_titleSize);
			using (SolidBrush brush = new SolidBrush(m_form.BackColor)) {
				grfx.FillRectangle(brush, rcTitle);
			}
			Auxi_Drawing.DrawText(grfx, m_title, m_font, 0, m_form.ForeColor, rcTitle.Location, TextBasis.NW);
			foreach (ElasticGroupElement element in m_elements) {
				if (element.Commented != null) {
					element.Commented.Draw(grfx);
				}
			}
		}
		public override void DefineCover() {
			cover = new Cover(new CoverNode(0, FrameArea));
		}
		public override void Move(int dx, int dy) {
			foreach (ElasticGroupElement element in m_elements) {
				element.Move(dx, dy);
			}
		}
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			if (catcher == MouseButtons.Left) {
				Move(dx, dy);
				return true;
			}
			return false;
		}
		/// <summary>
		/// A modeless dialog with the title; each non-empty change of it renames the group and
		/// raises onChanged.
		/// </summary>
		public void ParametersDialog(Form owner, EventHandler onChanged, Point ptScreen) {
			Form dlg = new Form();
			dlg.Text = "Group";
			dlg.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			dlg.StartPosition = FormStartPosition.Manual;
			dlg.ShowInTaskbar = false;
			TextBox textbox = new TextBox();
			textbox.Location = new Point(m_margin, m_margin);
			textbox.Width = 200;
			textbox.Text = m_title;
			textbox.TextChanged += (sender, e) => {
				if (textbox.Text.Trim().Length > 0) {
					m_title = textbox.Text;
					Update();
					onChanged(this, EventArgs.Empty);
				}
			};
			dlg.Controls.Add(textbox);
			dlg.ClientSize = new Size(textbox.Right + m_margin, textbox.Bottom + m_margin);
			dlg.Owner = owner;
			dlg.Location = Auxi_Common.FormPosition(dlg, ptScreen, 4);
			dlg.Show();
		}

		// parameters <-> Registry
		/// <summary>
		/// Each element's own record goes under name + "_" + its order.
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				string [] font = Auxi_Convert.FontToStrings(m_font);
				Rectangle rc = FrameArea;
				string [] data = new string [8 + m_elements.Length];
				data[0] = m_version.ToString();
				data[1] = m_title;
				data[2] = font[0];
				data[3] = font[1];
				data[4] = font[2];
				data[5] = rc.Left.ToString();
				data[6] = rc.Top.ToString();
				data[7] = m_elements.Length.ToString();
				for (int i = 0; i < m_elements.Length; i++) {
					data[8 + i] = (m_elements[i].Commented != null).ToString();
					m_elements[i].IntoRegistry(regkey, name + "_" + i.ToString());
				}
				regkey.SetValue(name, data, RegistryValueKind.MultiString);
			} catch { }
		}
		/// <summary>
		/// ctrls are the controls in the order of the elements; null when any record is missing,
		/// short or older, or its count differs from ctrls.
		/// </summary>
		public static ElasticGroup FromRegistry(Form form, RegistryKey regkey, string name, Control [] ctrls) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data == null) || (data.Length < 8) || (Convert.ToInt32(data[0]) < m_version)) {
					return null;
				}
				int nElements = Convert.ToInt32(data[7]);
				if ((nElements != ctrls.Length) || (data.Length < 8 + nElements)) {
					return null;
				}
				ElasticGroupElement [] elements = new ElasticGroupElement [nElements];
				for (int i = 0; i < nElements; i++) {
					string nameElement = name + "_" + i.ToString();
					if (Convert.ToBoolean(data[8 + i])) {
						CommentedControlLTP cc = CommentedControlLTP.FromRegistry(form, regkey, nameElement, ctrls[i]);
						if (cc == null) {
							return null;
						}
						elements[i] = new ElasticGroupElement(cc);
					} else {
						if (SolitaryControl.FromRegistry(regkey, nameElement, ctrls[i]) == null) {
							return null;
						}
						elements[i] = new ElasticGroupElement(ctrls[i]);
					}
				}
				ElasticGroup group = new ElasticGroup(form, elements, data[1], Auxi_Convert.ToFont(data, 2));
				group.Location = new Point(Convert.ToInt32(data[5]), Convert.ToInt32(data[6]));
				return group;
			} catch { return null; }
		}
	}
}
