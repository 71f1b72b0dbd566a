/*
 * Edits a ClosableInfo's font, colours, frame and background in place. Each confirmed dialog or
 * checkbox change is written straight to the info, then Changed is raised and the mover-renew
 * delegate runs. While open, the form is registered as the info's ParamsForm, and that
 * registration is cleared when it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;

namespace ComplexObjects
{
	/// <summary>
	/// Tuning form of a ClosableInfo: text font and colour, background colour, frame and background
	/// on or off. Each change shows at once; while open it is the info's ParamsForm.
	/// </summary>
	public class Form_Tuning_ClosableInfo: Form
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		private ClosableInfo info;
		private Delegate_NoParams m_moverRenew;
		private Point ptMouseInit;
		private Button btnFont;
		private Button btnColor;
		private Button btnBackColor;
		private CheckBox checkFrame;
		private CheckBox checkBackground;
		// </fields>

		public event EventHandler Changed;

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public Form_Tuning_ClosableInfo(ClosableInfo infoSrc, string title, Delegate_NoParams moverRenew, Point ptScreen) {
			InitializeComponent();
			info = infoSrc;
			m_moverRenew = moverRenew;
			ptMouseInit = ptScreen;
			Text = title;
			checkFrame.Checked = info.ShowFrame;
			checkBackground.Checked = info.ShowBackground;
			// Handlers are attached only after the boxes get their starting states, so that setup
			// raises no ParamsChanged.
			checkFrame.CheckedChanged += CheckedChanged_checkFrame;
			checkBackground.CheckedChanged += CheckedChanged_checkBackground;
			info.ParamsForm = this;
		}
		private void InitializeComponent() {
			btnFont = new Button();
			btnColor = new Button();
			btnBackColor = new Button();
			checkFrame = new CheckBox();
			checkBackground = new CheckBox();
			SuspendLayout();
			btnFont.Location = new Point(12, 12);
			btnFont.Size = new Size(160, 28);
			btnFont.Text = "Font...";
			btnFont.Click += Click_btnFont;
			btnColor.Location = new Point(12, 46);
			btnColor.Size = new Size(160, 28);
			btnColor.Text = "Text color...";
			btnColor.Click += Click_btnColor;
			btnBackColor.Location = new Point(12, 80);
			btnBackColor.Size = new Size(160, 28);
			btnBackColor.Text = "Background color...";
			btnBackColor.Click += Click_btnBackColor;
			checkFrame.Location = new Point(12, 116);
			checkFrame.Size = new Size(160, 24);
			checkFrame.Text = "Show frame";
			checkBackground.Location = new Point(12, 144);
			checkBackground.Size = new Size(160, 24);
			checkBackground.Text = "Show background";
			ClientSize = new Size(184, 180);
			Controls.AddRange(new Control [] { btnFont, btnColor, btnBackColor, checkFrame, checkBackground });
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Load += OnLoad;
			FormClosed += OnFormClosed;
			ResumeLayout(false);
		}
		// </constructor>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		private void OnLoad(object sender, EventArgs e) {
			// StartPosition is Manual, so this location holds: 4 pixels right of and below the
			// given screen point, pulled back inside the working area.
			Location = Auxi_Common.FormPosition(this, ptMouseInit, 4);
		}
		private void OnFormClosed(object sender, FormClosedEventArgs e) {
			info.ParamsForm = null;
		}
		private void ParamsChanged() {
			// Listeners and the renew delegate are both optional; either may be null and is then
			// skipped.
			if (Changed != null) {
				Changed(this, EventArgs.Empty);
			}
			if (m_moverRenew != null) {
				m_moverRenew();
			}
		}
		private void Click_btnFont(object sender, EventArgs e) {
			FontDialog dlg = new FontDialog();
			dlg.Font = info.Font;
			// A cancelled dialog leaves the info untouched and raises nothing.
			if (dlg.ShowDialog() == DialogResult.OK) {
				info.Font = dlg.Font;
				ParamsChanged();
			}
		}
		private void Click_btnColor(object sender, EventArgs e) {
			ColorDialog dlg = new ColorDialog();
			dlg.Color = info.Color;
			if (dlg.ShowDialog() == DialogResult.OK) {
				info.Color = dlg.Color;
				ParamsChanged();
			}
		}
		private void Click_btnBackColor(object sender, EventArgs e) {
			ColorDialog dlg = new ColorDialog();
			dlg.Color = info.BackColor;
			if (dlg.ShowDialog() == DialogResult.OK) {
				info.BackColor = dlg.Color;
				ParamsChanged();
			}
		}
		private void CheckedChanged_checkFrame(object sender, EventArgs e) {
			info.ShowFrame = checkFrame.Checked;
			ParamsChanged();
		}
		private void CheckedChanged_checkBackground(object sender, EventArgs e) {
			info.ShowBackground = checkBackground.Checked;
			ParamsChanged();
		}
		// </methods>
	}
}
