/*
 * Checks how form-level options change the Resizer's layout: whether control anchors are cleared,
 * whether text boxes lose AutoSize and labels gain ellipses, and whether MDI children follow the
 * MDI client area. Each test builds a DragForm, attaches a Resizer, shows the form and then sets
 * its Size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLin.DotNetResizer;
using Xunit;

namespace ElleLin.DotNetResizer.Tests
{
	public class FormOptionTests
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnchoredControlsAreLaidOutOnlyWhenAnchorsAreDisabled(bool disableAnchors)
		{
			using (DragForm form = new DragForm(400, 300)) {
				Panel panel = new Panel { Bounds = new Rectangle(200, 150, 160, 100), Anchor = AnchorStyles.Top | AnchorStyles.Right };
				Label inner = new Label { Bounds = new Rectangle(40, 20, 80, 40) };
				panel.Controls.Add(inner);
				form.Controls.Add(panel);
				Resizer resizer = new Resizer { Form = form };
				resizer.SetDisableControlAnchors(form, disableAnchors);
				form.Show();

				// Windows Forms applies anchors before the Resize event, so the first resize still
				// follows them; the layout it triggers resets them when DisableControlAnchors is on.
				form.Size = new Size(800, 600);
				// With anchors disabled, the panel ends Top|Left at (300, 75). Those are the
				// halves of (600, 150), where the right anchor put it when the width grew by 400.
				// With anchors on, it returns to its starting bounds.
				form.Size = new Size(400, 300);
				if (disableAnchors) {
					Assert.Equal(AnchorStyles.Top | AnchorStyles.Left, panel.Anchor);
					Assert.Equal(new Rectangle(300, 75, 160, 100), panel.Bounds);
				} else {
					Assert.Equal(new Rectangle(200, 150, 160, 100), panel.Bounds);
				}
				Assert.Equal(new Rectangle(40, 20, 80, 40), inner.Bounds);
				form.Size = new Size(800, 600);
				// Only with anchors disabled does doubling the form double the inner label, from
				// 40,20,80,40 to 80,40,160,80.
				Assert.Equal(disableAnchors ? new Rectangle(80, 40, 160, 80) : new Rectangle(40, 20, 80, 40), inner.Bounds);
			}
		}

		[Fact]
		public void TextBoxesLoseAutoSizeAndLabelsGetEllipses()
		{
			using (DragForm form = new DragForm(400, 300)) {
				TextBox textBox = new TextBox { Bounds = new Rectangle(100, 60, 80, 20) };
				Label label = new Label { Bounds = new Rectangle(100, 150, 80, 20) };
				form.Controls.AddRange(new Control[] { textBox, label });
				new Resizer { Form = form };
				form.Show();

				form.Size = new Size(800, 600);
				// Mono keeps a single-line text box at its font's height, so AutoSize is what shows.
				Assert.False(textBox.AutoSize);
				Assert.True(label.AutoEllipsis);
			}
		}

		[Fact]
		public void MdiChildrenFollowTheirContainerAsItsOptionsSay()
		{
			using (DragForm form = new DragForm(600, 400) { IsMdiContainer = true }) {
				Form child = new Form { MdiParent = form, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(50, 40, 200, 100) };
				Button button = new Button { Bounds = new Rectangle(20, 10, 100, 30) };
				child.Controls.Add(button);
				Resizer resizer = new Resizer { Form = form };
				form.Show();
				child.Show();
				// The children live inside the MdiClient, so the expected bounds are scaled by the
				// client's own growth, not the form's.
				MdiClient client = form.Controls.OfType<MdiClient>().Single();
				Size clientSize = client.Size;

				form.Size = new Size(1200, 800);
				double sx = (double)client.Width / clientSize.Width;
				double sy = (double)client.Height / clientSize.Height;
				Assert.Equal(new Rectangle((int)Math.Round(50 * sx), (int)Math.Round(40 * sy), (int)Math.Round(200 * sx), (int)Math.Round(100 * sy)), child.Bounds);
				// The button keeps its share of the child: 100 of 200 wide is one half, and 30 of
				// 100 high is 0.3.
				Assert.Equal(new Size((int)Math.Round(child.Width / 2.0), (int)Math.Round(child.Height * 0.3)), button.Size);

				// With both MDI options off, shrinking the form leaves the child and its button
				// exactly as they were.
				resizer.SetReallocateMDIChildren(form, false);
				resizer.SetResizeMDIChildren(form, false);
				Rectangle before = child.Bounds;
				Size buttonBefore = button.Size;
				form.Size = new Size(600, 400);
				Assert.Equal(before, child.Bounds);
				Assert.Equal(buttonBefore, button.Size);
			}
		}
	}
}
