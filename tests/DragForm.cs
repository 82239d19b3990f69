using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLin.DotNetResizer.Tests
{
	/// <summary>
	/// A form of a given size whose border drag can be started and ended as Windows does.
	/// </summary>
	public class DragForm : Form
	{
		public DragForm(int width, int height)
		{
			StartPosition = FormStartPosition.Manual;
			Bounds = new Rectangle(0, 0, width, height);
		}

		public void BeginDrag()
		{
			OnResizeBegin(EventArgs.Empty);
		}

		public void EndDrag()
		{
			OnResizeEnd(EventArgs.Empty);
		}
	}
}
