/*
 * Checks the Resizer's core layout as the form grows or shrinks. Each control's bounds and font
 * keep their proportion of the form, and nested controls scale within their parent. Per-control
 * modes and form-wide overrides choose which axes move or size and whether fonts change. The tests
 * also cover controls added, moved or disposed after attaching, and a manual Update during a drag
 * with no mask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElleLin.DotNetResizer;
using Xunit;

namespace ElleLin.DotNetResizer.Tests
{
	public class LayoutTests
	{
		[Fact]
		public void ResizingTheFormScalesEveryControlInProportion()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Button button = new Button { Bounds = new Rectangle(100, 60, 80, 30) };
				Panel panel = new Panel { Bounds = new Rectangle(200, 150, 160, 100) };
				Label inner = new Label { Bounds = new Rectangle(40, 20, 80, 40) };
				panel.Controls.Add(inner);
				form.Controls.Add(button);
				form.Controls.Add(panel);
				Resizer resizer = new Resizer { Form = form };
				form.Show();

				form.Size = new Size(800, 600);
				// Doubling 400×300 to 800×600 doubles every value, and the label doubles within
				// its panel's own doubled size.
				Assert.Equal(new Rectangle(200, 120, 160, 60), button.Bounds);
				Assert.Equal(new Rectangle(400, 300, 320, 200), panel.Bounds);
				Assert.Equal(new Rectangle(80, 40, 160, 80), inner.Bounds);

				// With neither mask nor live changes, a drag lays out only when asked to.
				resizer.SetShowMask(form, false);
				form.BeginDrag();
				// During this drag the shrink is not applied, so the button keeps its doubled
				// bounds until Update lays out for the current size.
				form.Size = new Size(400, 300);
				Assert.Equal(new Rectangle(200, 120, 160, 60), button.Bounds);
				resizer.Update();
				Assert.Equal(new Rectangle(100, 60, 80, 30), button.Bounds);
				form.EndDrag();
			}
		}

		[Fact]
		public void FontsFollowTheirControlsSize()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Panel panel = new Panel { Bounds = new Rectangle(200, 150, 160, 100) };
				Label inner = new Label { Bounds = new Rectangle(40, 20, 80, 40) };
				Label wide = new Label { Bounds = new Rectangle(0, 0, 80, 40) };
				Label fixedFont = new Label { Bounds = new Rectangle(0, 50, 80, 40) };
				Label empty = new Label { Bounds = new Rectangle(0, 100, 0, 40) };
				panel.Controls.Add(inner);
				form.Controls.AddRange(new Control[] { panel, wide, fixedFont, empty });
				Resizer resizer = new Resizer { Form = form };
				resizer.SetFontResizeMode(fixedFont, FontResizeMode.Disabled);
				resizer.SetFontResizeMode(form, FontResizeMode.Enabled);
				form.Show();

				form.Size = new Size(800, 600);
				// From 8.25 points, doubling both sides gives 16.5 for the panel and its inner
				// label. The label set to Disabled stays at 8.25, and the zero-width label is held
				// at 0.1. The form's own font stays at 8.25 although Enabled was set on it.
				Assert.Equal(16.5f, panel.Font.Size);
				Assert.Equal(16.5f, inner.Font.Size);
				Assert.Equal(8.25f, fixedFont.Font.Size);
				Assert.Equal(0.1f, empty.Font.Size);
				Assert.Equal(8.25f, form.Font.Size);

				// Width doubled, height 1.5 times: the smaller estimate wins.
				form.Size = new Size(800, 450);
				// 8.25 × 1.5 = 12.375, because the height factor of 1.5 is smaller than the width
				// factor of 2.
				Assert.Equal(12.375f, wide.Font.Size);
				form.Size = new Size(400, 300);
				Assert.Equal(8.25f, inner.Font.Size);
			}
		}

		[Theory]
		[InlineData(ContentsFontResizeMode.Disabled, FontResizeMode.Enabled, 8.25f)]
		[InlineData(ContentsFontResizeMode.Enabled, FontResizeMode.Disabled, 16.5f)]
		public void TheFormsFontModeOverridesEachControls(ContentsFontResizeMode formMode, FontResizeMode controlMode, float expected)
		{
			using (DragForm form = new DragForm(400, 300)) {
				Label label = new Label { Bounds = new Rectangle(100, 60, 80, 40) };
				form.Controls.Add(label);
				Resizer resizer = new Resizer { Form = form };
				resizer.SetContentsFontResizeMode(form, formMode);
				resizer.SetFontResizeMode(label, controlMode);
				form.Show();

				form.Size = new Size(800, 600);
				// Whichever way the two modes disagree, the form's ContentsFontResizeMode decides:
				// Disabled keeps 8.25, and Enabled doubles to 16.5.
				Assert.Equal(expected, label.Font.Size);
			}
		}

		[Fact]
		public void EachControlIsMovedAndSizedAlongTheAxesItsModesName()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Button axes = new Button { Bounds = new Rectangle(100, 60, 80, 30) };
				Button still = new Button { Bounds = new Rectangle(100, 150, 80, 30) };
				form.Controls.AddRange(new Control[] { axes, still });
				Resizer resizer = new Resizer { Form = form };
				resizer.SetReallocationMode(axes, ReallocationMode.XAxis);
				resizer.SetResizeMode(axes, ResizeMode.YAxis);
				resizer.SetReallocationMode(still, ReallocationMode.Disabled);
				resizer.SetResizeMode(still, ResizeMode.Disabled);
				form.Show();

				form.Size = new Size(800, 600);
				// XAxis moves only x (100 to 200) and YAxis sizes only height (30 to 60), so y and
				// width stay put.
				Assert.Equal(new Rectangle(200, 60, 80, 60), axes.Bounds);
				Assert.Equal(new Rectangle(100, 150, 80, 30), still.Bounds);

				resizer.SetReallocationMode(axes, ReallocationMode.YAxis);
				resizer.SetResizeMode(axes, ResizeMode.XAxis);
				form.Size = new Size(1600, 600);
				// Proportions are taken against the original 400×300: y becomes 60 × 2 = 120 and
				// width 80 × 4 = 320. x and height keep what the last layout left.
				Assert.Equal(new Rectangle(200, 120, 320, 60), axes.Bounds);

				// A control left in place keeps that place as its proportion from then on.
				resizer.SetReallocationMode(still, ReallocationMode.All);
				resizer.SetResizeMode(still, ResizeMode.All);
				form.Size = new Size(800, 300);
				// The still button was never moved or sized, so its 100,150,80,30 is read against
				// the current 1600×600 form. At 800×300 every value halves, giving 50,75,40,15.
				Assert.Equal(new Rectangle(50, 75, 40, 15), still.Bounds);
			}
		}

		[Fact]
		public void TheFormsModesOverrideEveryControls()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Button button = new Button { Bounds = new Rectangle(100, 60, 80, 30) };
				form.Controls.Add(button);
				Resizer resizer = new Resizer { Form = form };
				resizer.SetReallocationMode(button, ReallocationMode.Disabled);
				resizer.SetContentsReallocationMode(form, ContentsReallocationMode.XAxis);
				resizer.SetContentsResizeMode(form, ContentsResizeMode.YAxis);
				form.Show();

				form.Size = new Size(800, 600);
				// Although the button's own ReallocationMode is Disabled, the form's XAxis and
				// YAxis modes give the same bounds as in the per-control test.
				Assert.Equal(new Rectangle(200, 60, 80, 60), button.Bounds);

				resizer.SetContentsReallocationMode(form, ContentsReallocationMode.YAxis);
				resizer.SetContentsResizeMode(form, ContentsResizeMode.XAxis);
				form.Size = new Size(1600, 600);
				Assert.Equal(new Rectangle(200, 120, 320, 60), button.Bounds);

				resizer.SetContentsReallocationMode(form, ContentsReallocationMode.Disabled);
				resizer.SetContentsResizeMode(form, ContentsResizeMode.Disabled);
				form.Size = new Size(800, 300);
				Assert.Equal(new Rectangle(200, 120, 320, 60), button.Bounds);
			}
		}

		[Fact]
		public void ChangesAfterAttachingAreKept()
		{
			using (DragForm form = new DragForm(400, 300)) {
				Panel panel = new Panel { Bounds = new Rectangle(200, 150, 160, 100) };
				Label inner = new Label { Bounds = new Rectangle(40, 20, 80, 40) };
				Button gone = new Button { Bounds = new Rectangle(0, 0, 80, 30) };
				panel.Controls.Add(inner);
				form.Controls.AddRange(new Control[] { panel, gone });
				new Resizer { Form = form };
				form.Show();

				Button added = new Button { Bounds = new Rectangle(100, 60, 80, 30) };
				form.Controls.Add(added);
				panel.Bounds = new Rectangle(100, 150, 80, 100);
				gone.Dispose();
				// Disposing a control drops it from ControlBroker, whose lookup then throws
				// KeyNotFoundException.
				Assert.Throws<KeyNotFoundException>(() => ControlBroker.Get(gone));

				form.Size = new Size(800, 600);
				Assert.Equal(new Rectangle(200, 120, 160, 60), added.Bounds);
				// The panel's bounds set after attaching, 100,150,80,100, are what get doubled.
				// The newly added button is scaled like the others.
				Assert.Equal(new Rectangle(200, 300, 160, 200), panel.Bounds);
				Assert.Equal(new Rectangle(80, 40, 160, 80), inner.Bounds);
			}
		}
	}
}
