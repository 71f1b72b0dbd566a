using System;
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;

namespace ComplexObjects
{
	/// <summary>
	/// The main window: one button for each demo window.
	/// </summary>
	public class Form_Main: Form
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		/// <summary>
		/// Every form of the program keeps its layout under this key, with its own name appended.
		/// </summary>
		public static readonly string strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable();
		private Button btnSpots;
		private Button btnCircle;
		// </fields>

		// <constructor>
		// ¯¯¯¯¯¯¯¯¯¯¯¯¯
		public Form_Main() {
			InitializeComponent();
		}
		private void InitializeComponent() {
			btnSpots = new Button();
			btnCircle = new Button();
			SuspendLayout();
			btnSpots.Location = new Point(20, 20);
			btnSpots.Name = "btnSpots";
			btnSpots.Size = new Size(220, 32);
			btnSpots.Text = "Spots with comments";
			btnSpots.Click += Click_btnSpots;
			btnCircle.Location = new Point(20, 64);
			btnCircle.Name = "btnCircle";
			btnCircle.Size = new Size(220, 32);
			btnCircle.Text = "Circle with comments";
			btnCircle.Click += Click_btnCircle;
			ClientSize = new Size(260, 116);
			Controls.Add(btnSpots);
			Controls.Add(btnCircle);
			MaximizeBox = false;
			Name = "Form_Main";
			Text = "Complex objects";
			ResumeLayout(false);
		}
		// </constructor>

		// <methods>
		// ¯¯¯¯¯¯¯¯¯¯
		private void Click_btnSpots(object sender, EventArgs e) {
			new Form_SpotsCommented().Show();
		}
		private void Click_btnCircle(object sender, EventArgs e) {
			new Form_CircleWithComments().Show();
		}
		// </methods>
	}
}
