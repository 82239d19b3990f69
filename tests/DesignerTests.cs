/*
 * Checks the Resizer as an extender provider. Created through a design surface's host, it finds
 * its form without being assigned. Form-level properties appear only on the form and per-control
 * properties on controls, each reading back its declared default. On a plain form, ShowMask and
 * ShowChanges switch each other off. The toolbox icon resource loads.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLin.DotNetResizer;
using Xunit;

namespace ElleLin.DotNetResizer.Tests
{
	public class DesignerTests
	{
		private static readonly string[] FormProperties = { "ContentsReallocationMode", "ReallocateMDIChildren", "ResizeMDIChildren", "ShowMask", "ShowChanges", "DisableControlAnchors", "DisableTextBoxAutoSize", "LabelAutoEllipsis", "ContentsResizeMode", "ContentsFontResizeMode" };
		private static readonly string[] ControlProperties = { "ReallocationMode", "ResizeMode", "FontResizeMode" };

		[Fact]
		public void ADesignedFormGetsTheExtenderPropertiesWithTheirDefaults()
		{
			// The design surface supplies a Form as its root component, and the Resizer created
			// through the same host is expected to pick that form up.
			using (DesignSurface surface = new DesignSurface(typeof(Form))) {
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				Form form = (Form)host.RootComponent;
				Button button = (Button)host.CreateComponent(typeof(Button));
				form.Controls.Add(button);
				Resizer resizer = (Resizer)host.CreateComponent(typeof(Resizer));
				Assert.Same(form, resizer.Form);

				PropertyDescriptorCollection onForm = TypeDescriptor.GetProperties(form);
				PropertyDescriptorCollection onButton = TypeDescriptor.GetProperties(button);
				// A Form's own FontResizeMode is always Disabled, whatever its default says.
				foreach (string name in FormProperties) {
					AssertDefault(onForm[name], form);
				}
				foreach (string name in ControlProperties) {
					AssertDefault(onButton[name], button);
				}
				// Form-only properties must not be offered on an ordinary control at all, so
				// looking them up there gives null.
				Assert.All(FormProperties, name => Assert.Null(onButton[name]));
			}
		}

		private static void AssertDefault(PropertyDescriptor property, Control control)
		{
			Assert.Equal(((DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)]).Value, property.GetValue(control));
		}

		[Fact]
		public void ShowMaskAndShowChangesExcludeEachOtherOnFormsOnly()
		{
			Form form = new Form();
			Button button = new Button();
			form.Controls.Add(button);
			Resizer resizer = new Resizer { Form = form };

			resizer.SetShowChanges(form, true);
			Assert.False(resizer.GetShowMask(form));
			resizer.SetShowMask(form, true);
			Assert.False(resizer.GetShowChanges(form));
			// On a control other than the form, setting ShowChanges has no effect and it reads
			// back false.
			resizer.SetShowChanges(button, true);
			Assert.False(resizer.GetShowChanges(button));
			form.Dispose();
		}

		[Fact]
		public void TheComponentIconIsEmbedded()
		{
			Assert.Equal(new Size(16, 16), Resources.ComponentIcon.Size);
			ToolboxBitmapAttribute toolbox = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(typeof(Resizer))[typeof(ToolboxBitmapAttribute)];
			Assert.NotNull(toolbox.GetImage(typeof(Resizer)));
		}
	}
}
