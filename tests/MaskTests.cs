/*
 * Checks the mask shown while the form's border is dragged. At drag start the Resizer covers the
 * client area with a PictureBox holding a picture of the form. It holds layout until the drag
 * ends, then removes the mask. With ShowChanges on, no mask appears and controls follow the drag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLin.DotNetResizer;
using Xunit;

namespace ElleLin.DotNetResizer.Tests
{
	public class MaskTests
	{
		[Fact]
		public void DraggingTheBorderShowsAPictureOfTheFormUntilTheDragEnds()
		{
			using (DragForm form = new DragForm(400, 300) { BackColor = Color.Red }) {
				Panel child = new Panel { Bounds = new Rectangle(100, 100, 100, 60), BackColor = Color.Blue };
				form.Controls.Add(child);
				new Resizer { Form = form };
				form.Show();
				// Processing pending messages lets the form paint first, so the picture taken at
				// drag start holds its colors.
				Application.DoEvents();

				form.BeginDrag();
				PictureBox mask = form.Controls.OfType<PictureBox>().Single();
				Assert.Equal(form.ClientSize, mask.Size);
				Bitmap image = (Bitmap)mask.Image;
				// One pixel is sampled on the red form background and one inside the blue panel at
				// 100,100, sized 100×60.
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(20, 20).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(150, 130).ToArgb());

				form.Size = new Size(800, 600);
				Assert.Equal(new Rectangle(100, 100, 100, 60), child.Bounds);

				form.EndDrag();
				Assert.Equal(new Rectangle(200, 200, 200, 120), child.Bounds);
				Assert.DoesNotContain(mask, form.Controls.Cast<Control>());
			}
		}

		[Fact]
		public void WithShowChangesControlsFollowTheDragWithoutAMask()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Panel child = new Panel { Bounds = new Rectangle(100, 100, 100, 60) };
				form.Controls.Add(child);
				Resizer resizer = new Resizer { Form = form };
				resizer.SetShowChanges(form, true);
				form.Show();

				form.BeginDrag();
				form.Size = new Size(800, 600);
				Assert.Equal(new Rectangle(200, 200, 200, 120), child.Bounds);
				Assert.Empty(form.Controls.OfType<PictureBox>());
				form.EndDrag();
			}
		}
	}
}
