using System.Drawing;

namespace ComplexObjects.Properties
{
	/// <summary>
	/// The images of the tuning form's buttons, embedded from Resources/*.png (blank placeholders).
	/// </summary>
	internal class Resources
	{
		internal static Bitmap palette_ { get { return Image("palette_"); } }
		internal static Bitmap Font { get { return Image("Font"); } }

		static Bitmap Image(string name) {
			return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ComplexObjects.Resources." + name + ".png"));
		}
	}
}
