/*
 * Adds resize and reallocation settings to Windows Forms controls in the designer, and stores
 * every setting in the static ControlBroker rather than in this component. When the component is
 * sited in a designer whose root component is a Form, that form is assigned through the Form
 * property, which registers it with ControlBroker.Add. Each Get/Set pair below forwards the
 * control and its value unchanged to the ControlBroker method of the same name. Update hands the
 * registered form back to the broker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace ElleLin.DotNetResizer
{
    /// <summary>
    /// The designer shows each ProvideProperty name as an extra property and binds it by name to
    /// the matching Get/Set pair. The first ten are offered only on Form instances. The last three
    /// (ReallocationMode, ResizeMode, FontResizeMode) are offered on every Control.
    /// </summary>
    [ToolboxBitmap(typeof(Resizer), ("Resources.ComponentIcon")), ProvideProperty("ContentsReallocationMode", typeof(Form)), ProvideProperty("ReallocateMDIChildren", typeof(Form)), ProvideProperty("ResizeMDIChildren", typeof(Form)), ProvideProperty("ShowMask", typeof(Form)), ProvideProperty("ShowChanges", typeof(Form)), ProvideProperty("DisableControlAnchors", typeof(Form)), ProvideProperty("DisableTextBoxAutoSize", typeof(Form)), ProvideProperty("LabelAutoEllipsis", typeof(Form)), ProvideProperty("ContentsResizeMode", typeof(Form)), ProvideProperty("ContentsFontResizeMode", typeof(Form)), ProvideProperty("ReallocationMode", typeof(Control)), ProvideProperty("ResizeMode", typeof(Control)), ProvideProperty("FontResizeMode", typeof(Control))]
    public class Resizer : Component, IExtenderProvider
    {
        /// <summary>
        /// Backing field for Form; stays null until the Site setter or caller code assigns a form.
        /// </summary>
        private System.Windows.Forms.Form form;

        public override ISite Site
        {
            // At design time this runs when the component is added to a designer surface, so the
            // designed form is picked up without manual assignment.
            set
            {
                IDesignerHost host = null;
                IComponent component = null;

                // The base site is stored first, so clearing the site (value null) still takes
                // effect before the early return; in that case Form keeps its previous value.
                base.Site = value;

                if (value == null)
                    return;

                // The cast gives null when the site offers no IDesignerHost service, and then Form
                // is left unchanged.
                host = (value.GetService(typeof(IDesignerHost)) as IDesignerHost);
                if (host != null)
                {
                    component = host.RootComponent;
                    
                    // If the root being designed is not a Form, for example a UserControl, nothing
                    // is registered.
                    if (component is Form)                    
                        this.Form = component as Form;                    
                }
            }
        }

        /// <summary>
        /// Accepts every Control, Form included; the receiver types in the ProvideProperty
        /// attributes then narrow which properties appear on which objects.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return (extendee is Control);
        }

        [DisplayName("Form")]
        [Description("Gets or sets component's Form.")]
        public System.Windows.Forms.Form Form
        {
            get
            {
                return this.form;
            }
            // A null value only clears the field and makes Update a no-op; it does not call the
            // broker. Each non-null assignment calls ControlBroker.Add, and how a repeated form is
            // handled is up to the broker.
            set
            {
                this.form = value;

                if ( this.form != null )
                    ControlBroker.Add(this.form);
            }
        }


        /// <summary>
        /// The designer compares the current value with DefaultValue to decide whether to show it
        /// as changed and whether to write it to generated code. The value itself lives in
        /// ControlBroker, keyed by the control.
        /// </summary>
        [DefaultValue(true), DisplayName("ReallocateMDIChildren"), Category("DotNetResizer"), Description("Indicates whether MDI Children Forms should be reallocated.")]
        public bool GetReallocateMDIChildren(Control c)
        {
            return ControlBroker.GetReallocateMDIChildren(c);
        }


        [DisplayName("ReallocateMDIChildren")]
        [Description("Indicates whether MDI Children Forms should be reallocated.")]
        [Category("DotNetResizer")]
        public void SetReallocateMDIChildren(Control c, bool value)
        {
            ControlBroker.SetReallocateMDIChildren(c, value);
        }


        [DefaultValue(true), Description("Indicates whether MDI Children Forms should be resized."), DisplayName("ResizeMDIChildren"), Category("DotNetResizer")]
        public bool GetResizeMDIChildren(Control c)
        {
            return ControlBroker.GetResizeMDIChildren(c);
        }

        [DisplayName("ResizeMDIChildren"), Category("DotNetResizer"), Description("Indicates whether MDI Children Forms should be resized.")]
        public void SetResizeMDIChildren(Control c, bool value)
        {
            ControlBroker.SetResizeMDIChildren(c, value);        
        }


        /// <summary>
        /// The description says ShowMask and ShowChanges turn each other off. These methods only
        /// forward the value, so any such coupling depends on ControlBroker.SetShowMask and
        /// SetShowChanges.
        /// </summary>
        [Category("DotNetResizer"), DefaultValue(true), DisplayName("ShowMask"), Description("Indicates whether a mask image is displayed while resizing the Form. When it is set to True then ShowChanges property is set to False to avoid unnecesary calculations.")]
        public bool GetShowMask(Control c)
        {
            return ControlBroker.GetShowMask(c);
        }

        [Description("Indicates whether a mask image is displayed while resizing the Form. When it is set to True then ShowChanges property is set to False to avoid unnecesary calculations."), DisplayName("ShowMask"), Category("DotNetResizer")]
        public void SetShowMask(Control c, bool value)
        {
            ControlBroker.SetShowMask(c, value);        
        }


        [DefaultValue(false), DisplayName("ShowChanges"), Category("DotNetResizer"), Description("Indicates whether the changes on controls sizes and locations are displayed while resizing the Form. When it is set to True then ShowMask is set to False to allow control updates on size and locations to be displayed.")]
        public bool GetShowChanges(Control c)
        {
            return ControlBroker.GetShowChanges(c);
        }

        [Description("Indicates whether the changes on controls sizes and locations are displayed while resizing the Form. When it is set to True then ShowMask is set to False to allow control updates on size and locations to be displayed.")]
        [DisplayName("ShowChanges")]
        [Category("DotNetResizer")]
        public void SetShowChanges(Control c, bool value)
        {
            ControlBroker.SetShowChanges(c, value);        
        }


        /// <summary>
        /// The three flags below have empty descriptions, so the Properties window shows no help
        /// text for them; their defaults are true.
        /// </summary>
        [DefaultValue(true), Category("DotNetResizer"), Description(""), DisplayName("DisableControlAnchors")]
        public bool GetDisableControlAnchors(Control c)
        {
            return ControlBroker.GetDisableControlAnchors(c);
        }

        [Description(""), DisplayName("DisableControlAnchors"), Category("DotNetResizer")]
        public void SetDisableControlAnchors(Control c, bool value)
        {
            ControlBroker.SetDisableControlAnchors(c, value);        
        }


        [Category("DotNetResizer"), Description(""), DefaultValue(true), DisplayName("DisableTextBoxAutoSize")]
        public bool GetDisableTextBoxAutoSize(Control c)
        {
            return ControlBroker.GetDisableTextBoxAutoSize(c);
        }

        [Category("DotNetResizer"), Description(""), DisplayName("DisableTextBoxAutoSize")]
        public void SetDisableTextBoxAutoSize(Control c, bool value)
        {
            ControlBroker.SetDisableTextBoxAutoSize(c, value);        
        }


        [DisplayName("LabelAutoEllipsis"), Category("DotNetResizer"), Description(""), DefaultValue(true)]
        public bool GetLabelAutoEllipsis(Control c)
        {
            return ControlBroker.GetLabelAutoEllipsis(c);
        }

        [Description(""), DisplayName("LabelAutoEllipsis"), Category("DotNetResizer")]
        public void SetLabelAutoEllipsis(Control c, bool value)
        {
            ControlBroker.SetLabelAutoEllipsis(c, value);        
        }


        /// <summary>
        /// The three Contents* modes are form-wide settings shown only on Forms. They default to
        /// ControlSelected, and the broker interprets the value.
        /// </summary>
        [DefaultValue(ContentsReallocationMode.ControlSelected), Description("Gets or sets realloction mode for all the controls in the Form"), DisplayName("ContentsReallocationMode"), Category("DotNetResizer")]
        public ContentsReallocationMode GetContentsReallocationMode(Control c)
        {
            return ControlBroker.GetContentsReallocationMode(c);        
        }

        [Description("Gets or sets realloction mode for all the controls in the Form"), DisplayName("ContentsReallocationMode"), Category("DotNetResizer")]
        public void SetContentsReallocationMode(Control c, ContentsReallocationMode value)
        {
            ControlBroker.SetContentsReallocationMode(c, value);        
        }


        [DefaultValue(ContentsResizeMode.ControlSelected), Category("DotNetResizer"), Description("Gets or sets resizing mode for all the controls in the Form."), DisplayName("ContentsResizeMode")]
        public ContentsResizeMode GetContentsResizeMode(Control c)
        {
            return ControlBroker.GetContentsResizeMode(c);        
        }

        [Description("Gets or sets resizing mode for all the controls in the Form."), DisplayName("ContentsResizeMode"), Category("DotNetResizer")]
        public void SetContentsResizeMode(Control c, ContentsResizeMode value)
        {
            ControlBroker.SetContentsResizeMode(c, value);        
        }


        [Description("Gets or sets resizing mode for all the fonts of the conrols in the Form."), DisplayName("ContentsFontResizeMode"), Category("DotNetResizer"), DefaultValue(ContentsFontResizeMode.ControlSelected)]
        public ContentsFontResizeMode GetContentsFontResizeMode(Control c)
        {
            return ControlBroker.GetContentsFontResizeMode(c);        
        }

        [DisplayName("ContentsFontResizeMode"), Description("Gets or sets resizing mode for all the fonts of the conrols in the Form."), Category("DotNetResizer")]
        public void SetContentsFontResizeMode(Control c, ContentsFontResizeMode value)
        {
            ControlBroker.SetContentsFontResizeMode(c, value);        
        }


        /// <summary>
        /// The per-control modes are read and written for any Control, and default to All, All and
        /// Enabled respectively.
        /// </summary>
        [Description("Indicates the reallocation mode for the control."), Category("DotNetResizer"), DisplayName("ReallocationMode"), DefaultValue(ReallocationMode.All)]
        public ReallocationMode GetReallocationMode(Control c)
        {
            return ControlBroker.GetReallocationMode(c);
        }

        [Description("Indicates the reallocation mode for the control."), DisplayName("ReallocationMode"), Category("DotNetResizer")]
        public void SetReallocationMode(Control c, ReallocationMode value)
        {
            ControlBroker.SetReallocationMode(c, value);        
        }


        [Description("Indicates the resizing mode for the control."), DefaultValue(ResizeMode.All), Category("DotNetResizer"), DisplayName("ResizeMode")]
        public ResizeMode GetResizeMode(Control c)
        {
            return ControlBroker.GetResizeMode(c);        
        }

        [Description("Indicates the resizing mode for the control."), DisplayName("ResizeMode"), Category("DotNetResizer")]
        public void SetResizeMode(Control c, ResizeMode value)
        {
            ControlBroker.SetResizeMode(c, value);        
        }


        [DefaultValue(FontResizeMode.Enabled), Description("Indicates the resizing mode for the font size (in property Font) of the control."), Category("DotNetResizer"), DisplayName("FontResizeMode")]
        public FontResizeMode GetFontResizeMode(Control c)
        {
            return ControlBroker.GetFontResizeMode(c);
        }

        [DisplayName("FontResizeMode"), Description("Indicates the resizing mode for the font size (in property Font) of the control."), Category("DotNetResizer")]
        public void SetFontResizeMode(Control c, FontResizeMode value)
        {
            ControlBroker.SetFontResizeMode(c, value);        
        }

        /// <summary>
        /// Safe to call before a form is registered, because it does nothing while form is null.
        /// Otherwise the broker applies its stored settings to the registered form.
        /// </summary>
        public void Update()
        {
            if ( form != null )
                ControlBroker.Update(form);
        }
    }
}
