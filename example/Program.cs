using System;
using System.Drawing;
using System.Windows.Forms;
using ElleLin.DotNetResizer;

namespace ElleLin.DotNetResizer.Example
{
	/// <summary>
	/// A form whose controls keep their proportions, and fonts, as the window is resized.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Form form = new Form { Text = "Resizer example", ClientSize = new Size(400, 240) };
			Label label = new Label { Text = "Name:", Bounds = new Rectangle(20, 20, 80, 24) };
			TextBox textBox = new TextBox { Bounds = new Rectangle(110, 20, 270, 24) };
			Button button = new Button { Text = "OK", Bounds = new Rectangle(300, 200, 80, 28) };
			Panel panel = new Panel { BorderStyle = BorderStyle.FixedSingle, Bounds = new Rectangle(20, 60, 360, 130) };
			panel.Controls.Add(new CheckBox { Text = "Inside a panel", Bounds = new Rectangle(10, 10, 200, 24) });
			form.Controls.AddRange(new Control[] { label, textBox, button, panel });

			Resizer resizer = new Resizer { Form = form };
			// The button keeps its size and only moves.
			resizer.SetResizeMode(button, ResizeMode.Disabled);

			Application.Run(form);
		}
	}
}
