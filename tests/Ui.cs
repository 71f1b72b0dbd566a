using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ComplexObjects.Tests
{
	/// <summary>
	/// Drives the program's forms as a user would: opens them from Form_Main, raises their mouse
	/// events and reads their private state.
	/// </summary>
	static class Ui
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Forgets every saved layout, so a window opens in its default view.
		/// </summary>
		public static void ClearRegistry() {
			Registry.CurrentUser.DeleteSubKeyTree(Form_Main.strRegKey.TrimEnd('\\'), false);
		}
		/// <summary>
		/// Starts the main window and clicks the button that opens T, as a user does.
		/// </summary>
		public static T Open<T>(string button) where T : Form {
			Form_Main main = new Form_Main();
			main.Show();
			Get<Button>(main, button).PerformClick();
			Application.DoEvents();
			return Application.OpenForms.OfType<T>().Last();
		}
		public static void CloseAll() {
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
				form.Close();
				form.Dispose();
			}
			Application.DoEvents();
		}

		public static T Get<T>(object obj, string name) {
			for (Type type = obj.GetType(); type != null; type = type.BaseType) {
				FieldInfo fi = type.GetField(name, all);
				if (fi != null) {
					return (T) fi.GetValue(obj);
				}
			}
			throw new MissingFieldException(obj.GetType().Name, name);
		}
		public static void Set(object obj, string name, object value) {
			obj.GetType().GetField(name, all).SetValue(obj, value);
		}
		public static object Call(object obj, string method, params object [] args) {
			return obj.GetType().GetMethod(method, all).Invoke(obj, args);
		}

		public static void Down(Control ctrl, MouseButtons button, Point pt) { Mouse(ctrl, "OnMouseDown", button, pt); }
		public static void MoveTo(Control ctrl, MouseButtons button, Point pt) { Mouse(ctrl, "OnMouseMove", button, pt); }
		public static void Up(Control ctrl, MouseButtons button, Point pt) { Mouse(ctrl, "OnMouseUp", button, pt); }
		/// <summary>
		/// Press, move in two steps, release.
		/// </summary>
		public static void Drag(Control ctrl, MouseButtons button, PointF from, PointF to) {
			Point pt0 = Point.Round(from), pt1 = Point.Round(to);
			Down(ctrl, button, pt0);
			MoveTo(ctrl, button, new Point((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2));
			MoveTo(ctrl, button, pt1);
			Up(ctrl, button, pt1);
		}
		public static void Click(Control ctrl, MouseButtons button, PointF pt) {
			Drag(ctrl, button, pt, pt);
		}
		static void Mouse(Control ctrl, string handler, MouseButtons button, Point pt) {
			typeof(Control).GetMethod(handler, all).Invoke(ctrl, new object [] { new MouseEventArgs(button, 1, pt.X, pt.Y, 0) });
		}

		/// <summary>
		/// The object that a press at pt catches.
		/// </summary>
		public static GraphicalObject Caught(Mover mover, Point pt) {
			GraphicalObject go = mover.Catch(pt, MouseButtons.Left) ? mover.CaughtSource : null;
			mover.Release();
			return go;
		}
		/// <summary>
		/// Runs action on the first form of type T once it is shown, from inside its modal loop.
		/// </summary>
		public static void WhenShown<T>(Action<T> action) where T : Form {
			EventHandler onIdle = null;
			onIdle = (s, e) => {
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form != null) {
					Application.Idle -= onIdle;
					action(form);
				}
			};
			Application.Idle += onIdle;
		}
	}
}
