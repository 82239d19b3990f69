/*
 * Keeps Windows Forms controls at the same proportional position, size and font size as their
 * container changes size. ControlBroker holds one ExtendedControl per control in a static
 * dictionary, and registering a control records its ratios and registers its current and later
 * children the same way. Resize and move events re-record ratios when a change comes from outside,
 * while Update turns the stored ratios back into pixel bounds from the nearest Form down, raising
 * isResizing so its own writes do not overwrite the ratios. During a drag, a top-level form can
 * either cover its contents with a screenshot mask and lay them out once at the end, or lay them
 * out live.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ElleLin.DotNetResizer
{
	/// <summary>
	/// Este enum determina si un control va a mantener la misma apariencia en tiempo de ejecución que en tiempo de diseño respecto a sus hijos.
	/// </summary>
	public enum ContentsReallocationMode
	{
		/// <summary>
		/// The zero value, so it is what an ExtendedControl starts with; each child then falls back
		/// to its own ReallocationMode, while the axis members override it and Disabled moves
		/// nothing.
		/// </summary>
		ControlSelected,
		Disabled,
		XAxis,
		YAxis,
		All
	}
	
	/// <summary>
	/// Este enum determina si un control va a mantener las mismas dimensiones en tiempo de ejecución que en tiempo de diseño respecto a sus hijos.
	/// </summary>
	public enum ContentsResizeMode
	{
		/// <summary>
		/// Works like the reallocation counterpart: each child falls back to its own ResizeMode,
		/// the axis members override it, and Disabled leaves sizes alone, which also skips that
		/// child's own children and font.
		/// </summary>
		ControlSelected,
		Disabled,
		XAxis,
		YAxis,
		All
	}
	
	/// <summary>
	/// Este enum determina si un control va a manipular el tamaño de las fuentes en tiempo de ejecución con respecto a sus hijos.
	/// </summary>
	public enum ContentsFontResizeMode
	{
		/// <summary>
		/// With ControlSelected each child uses its own FontResizeMode; Enabled scales the font of
		/// every child whose size is written, and Disabled scales none.
		/// </summary>
		ControlSelected,
		Disabled,
		Enabled
	}
	
	/// <summary>
	/// Este enum determina si un control va a mantener la misma apariencia en tiempo de ejecución que en tiempo de diseño.
	/// </summary>
	public enum ReallocationMode
	{
		Disabled,
		XAxis,
		YAxis,
		All
	}
	
	/// <summary>
	/// Este enum determina si un control va a mantener las mismas dimensiones en tiempo de ejecución que en tiempo de diseño.
	/// </summary>
	public enum ResizeMode
	{
		Disabled,
		XAxis,
		YAxis,
		All
	}
	
	/// <summary>
	/// Este enum determina si un control va a manipular el tamaño de su fuente en tiempo de ejecución.
	/// </summary>
	public enum FontResizeMode
	{
		Disabled,
		Enabled
	}
	

	/// <summary>
	/// Per-control state for proportional layout: ratios taken from the current bounds, the
	/// handlers that keep them current, and, on a Form, the settings that Update hands down to
	/// descendants.
	/// </summary>
	internal class ExtendedControl
	{
		/// <summary>
		/// Location and size as fractions of the parent's width and height; null when there is no
		/// parent and 0 when the parent dimension is 0. Update multiplies them back by the parent's
		/// current size.
		/// </summary>
		private double? left;
		private double? top;
		private double? width;
		private double? height;
		/// <summary>
		/// Font size, in the font's own unit, divided by this control's own width and height; used
		/// to pick a new font size when the control is resized.
		/// </summary>
		private double? fontSizeWidth;
		private double? fontSizeHeight;
		private bool isDesignMode;
		/// <summary>
		/// True while this instance writes its own bounds or font, or while a form drag is in
		/// progress, so the change handlers leave the stored ratios alone.
		/// </summary>
		private bool isResizing;
		/// <summary>
		/// False for MdiClient and TabPage, whose bounds this code never sets; their children are
		/// laid out from their Resize event instead.
		/// </summary>
		private bool isResizable;
		private Control control;
		/// <summary>
		/// Screenshot mask shown over a form's contents during a drag; it is created for forms and
		/// MdiClient, though only a form's ResizeBegin adds it.
		/// </summary>
		private PictureBox capture;
		/// <summary>
		/// Form-level settings that Update reads from the nearest Form ancestor and passes down;
		/// their setters ignore values on other controls.
		/// </summary>
		private bool preserveAspectRatio = false;
		private bool reallocateMDIChildren = true;
		private bool resizeMDIChildren = true;
		private bool showMask = true;
		private bool showChanges = false;
		private bool disableControlAnchors = true;
		private bool disableTextBoxAutoSize = true;
		private bool labelAutoEllipsis = true;
		private ContentsReallocationMode contentsReallocationMode;
		private ContentsResizeMode contentsResizeMode;
		private ContentsFontResizeMode contentsFontResizeMode;
		private ReallocationMode reallocationMode = ReallocationMode.All;
		private ResizeMode resizeMode = ResizeMode.All;
		private FontResizeMode fontResizeMode = FontResizeMode.Enabled;
		/// <summary>
		/// Handlers are kept in fields so each event is subscribed once and can be removed on
		/// dispose.
		/// </summary>
		private ControlEventHandler onControlAdded;
		private EventHandler onFontChanged;
		private EventHandler onParentChanged;
		private EventHandler onResize;
		private EventHandler onLocationChanged;
		private EventHandler onDispose;
		private EventHandler onResizeBegin;
		private EventHandler onResizeEnd;
		
		public ExtendedControl(Control c)
		{
			if (c == null) {
				return;
			}
			control = c;
			// Layout is skipped at design time, which is detected through LicenseManager or a
			// process named DEVENV, compared without regard to case.
			isDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime || string.Compare(Process.GetCurrentProcess().ProcessName, "DEVENV", true) == 0;
			// Exact type comparison, so a class derived from TabPage or MdiClient still counts as
			// resizable.
			isResizable = control.GetType() != typeof(MdiClient) && control.GetType() != typeof(TabPage);
			// Fonts of forms and MdiClient are never scaled, and the FontResizeMode setter keeps
			// it that way.
			if (control is MdiClient || control is Form) {
				capture = new PictureBox();
				fontResizeMode = FontResizeMode.Disabled;
			}
			// Ratios are taken from the bounds at registration time, before any handler is
			// attached.
			SetControlLocation();
			SetControlSize();
			SetControlFont();
			SetControlEvents();
			// Children are registered recursively here, so they enter the dictionary before this
			// control's own entry, which ControlBroker.Add inserts only after this constructor
			// returns.
			foreach (Control item in control.Controls) {
				ControlBroker.Add(item);
			}
		}
		
		/// <summary>
		/// Records Left and Top as fractions of the parent's size; for example, Left 50 in a parent
		/// 200 wide gives 0.25, which Update turns into 100 once the parent is 400 wide.
		/// </summary>
		public void SetControlLocation()
		{
			if (control.Parent == null) {
				left = null;
				top = null;
			} else {
				if (control.Parent.Width == 0) {
					left = 0;
				} else {
					left = Convert.ToDouble(control.Left) / Convert.ToDouble(control.Parent.Width);
				}
				if (control.Parent.Height == 0) {
					top = 0;
				} else {
					top = Convert.ToDouble(control.Top) / Convert.ToDouble(control.Parent.Height);
				}
			}
		}
		
		/// <summary>
		/// Same scheme for Width and Height; a zero-sized parent stores 0, which later yields a
		/// width or height of 0.
		/// </summary>
		public void SetControlSize()
		{
			if (control.Parent == null) {
				width = null;
				height = null;
			} else {
				if (control.Parent.Width == 0) {
					width = 0;
				} else {
					width = Convert.ToDouble(control.Width) / Convert.ToDouble(control.Parent.Width);
				}
				if (control.Parent.Height == 0) {
					height = 0;
				} else {
					height = Convert.ToDouble(control.Height) / Convert.ToDouble(control.Parent.Height);
				}
			}
		}
		
		/// <summary>
		/// For a font of 8.25 on a control 100 by 25 this stores 0.0825 and 0.33; a zero dimension
		/// stores 0, which drives the scaled size down to the 0.1 floor in Update.
		/// </summary>
		private void SetControlFont()
		{
			if (control.Width == 0) {
				fontSizeWidth = 0;
			} else {
				fontSizeWidth = Convert.ToDouble(control.Font.Size) / Convert.ToDouble(control.Width);
			}
			if (control.Height == 0) {
				fontSizeHeight = 0;
			} else {
				fontSizeHeight = Convert.ToDouble(control.Font.Size) / Convert.ToDouble(control.Height);
			}
		}
		
		/// <summary>
		/// Each handler is attached only while its field is null, so calling this again adds no
		/// duplicates; ResizeBegin and ResizeEnd exist only on forms.
		/// </summary>
		private void SetControlEvents()
		{
			if (onControlAdded == null) {
				onControlAdded = OnControlAdded;
				control.ControlAdded += onControlAdded;
			}
			if (onFontChanged == null) {
				onFontChanged = OnFontChanged;
				control.FontChanged += onFontChanged;
			}
			if (onParentChanged == null) {
				onParentChanged = OnParentChanged;
				control.ParentChanged += onParentChanged;
			}
			if (onResize == null) {
				onResize = OnResize;
				control.Resize += onResize;
			}
			if (onLocationChanged == null) {
				onLocationChanged = OnLocationChanged;
				control.LocationChanged += onLocationChanged;
			}
			if (onDispose == null) {
				onDispose = OnDispose;
				control.Disposed += onDispose;
			}
			if (control is Form) {
				if (onResizeBegin == null) {
					onResizeBegin = OnResizeBegin;
					(control as Form).ResizeBegin += onResizeBegin;
				}
				if (onResizeEnd == null) {
					onResizeEnd = OnResizeEnd;
					(control as Form).ResizeEnd += onResizeEnd;
				}
			}
		}
		
		/// <summary>
		/// Controls added later join the registry with ratios taken from their bounds at that
		/// moment.
		/// </summary>
		private void OnControlAdded(object sender, ControlEventArgs e)
		{
			ControlBroker.Add(e.Control);
		}
		
		/// <summary>
		/// Fonts set by Update arrive while isResizing is true, so they are not taken as the new
		/// design size.
		/// </summary>
		private void OnFontChanged(object sender, EventArgs e)
		{
			if (!isResizing) {
				SetControlFont();
			}
		}
		
		/// <summary>
		/// Ratios are recomputed against the new parent, or set to null when the control is
		/// detached.
		/// </summary>
		private void OnParentChanged(object sender, EventArgs e)
		{
			SetControlLocation();
			SetControlSize();
		}
		
		private void OnResize(object sender, EventArgs e)
		{
			ExtendedControl childExt = null;
			// For a form during a drag, children follow live only with ShowChanges; otherwise, as
			// on maximize, restore or a size set in code, the form's own ratios are refreshed and
			// its children laid out.
			if (control is Form) {
				if (isResizing) {
					if (showChanges) {
						Update();
					}
				} else {
					SetControlSize();
					Update();
				}
			} else if (!isResizing) {
				// A resize not caused by Update is taken as a new design size: this control's
				// ratio is re-recorded, and so are its children's, so they stay where they are
				// within it.
				if (isResizable && control.Dock == DockStyle.None) {
					SetControlSize();
					foreach (Control child in control.Controls) {
						childExt = ControlBroker.Get(child);
						childExt.SetControlLocation();
						childExt.SetControlSize();
					}
				} else {
					// Docked controls, MdiClient and TabPage get their size from WinForms layout,
					// so their children are laid out to that size instead.
					Update();
				}
			}
		}
		
		/// <summary>
		/// Moves made by Update, or during a form drag, are not recorded; any other move re-records
		/// the ratio.
		/// </summary>
		private void OnLocationChanged(object sender, EventArgs e)
		{
			if (!isResizing) {
				SetControlLocation();
			}
		}
		
		private void OnDispose(object sender, EventArgs e)
		{
			// The static registry holds strong references, so the entry is dropped when the
			// control is disposed. The mask is out of the form's controls between drags, so it is
			// disposed here with its picture, which drops its own entry too.
			ControlBroker.Remove(control);
			if (capture != null) {
				if (capture.Image != null) {
					capture.Image.Dispose();
				}
				capture.Dispose();
			}
			// Each handler is removed through the same delegate instance it was added with.
			if (onControlAdded != null) {
				control.ControlAdded -= onControlAdded;
			}
			if (onFontChanged != null) {
				control.FontChanged -= onFontChanged;
			}
			if (onParentChanged != null) {
				control.ParentChanged -= onParentChanged;
			}
			if (onResize != null) {
				control.Resize -= onResize;
			}
			if (onLocationChanged != null) {
				control.LocationChanged -= onLocationChanged;
			}
			if (onDispose != null) {
				control.Disposed -= onDispose;
			}
			if (control is Form) {
				if (onResizeBegin != null) {
					(control as Form).ResizeBegin -= onResizeBegin;
				}
				if (onResizeEnd != null) {
					(control as Form).ResizeEnd -= onResizeEnd;
				}
			}
			control = null;
		}
		
		private void OnResizeBegin(object sender, EventArgs e)
		{
			// Set for the whole drag, so the form's Resize and LocationChanged handlers neither
			// re-record ratios nor, without ShowChanges, lay out children until ResizeEnd.
			isResizing = true;
			// The mask is added at most once per drag and never in the designer.
			if (!isDesignMode && showMask && !control.Controls.Contains(capture)) {
				control.Controls.Add(capture);
				// Docking to Fill measures the form's display area; the mask is then undocked and
				// anchored on all four sides at that size, so it stretches with the form while
				// StretchImage scales the picture.
				capture.Dock = DockStyle.Fill;
				Size mask = capture.Size;
				capture.Dock = DockStyle.None;
				capture.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				capture.Left = 0;
				capture.Top = 0;
				capture.Width = mask.Width;
				capture.Height = mask.Height;
				capture.SizeMode = PictureBoxSizeMode.StretchImage;
				capture.BringToFront();
				Point origin = new Point(0, 0);
				// The previous drag's picture is released before it is replaced.
				if (capture.Image != null) {
					capture.Image.Dispose();
				}
				// ScreenShot.Capture is given the screen position of the client area's top-left
				// corner and the mask's size.
				capture.Image = ScreenShot.Capture(control.PointToScreen(origin).X, control.PointToScreen(origin).Y, capture.Width, capture.Height);
			}
		}
		
		private void OnResizeEnd(object sender, EventArgs e)
		{
			// With ShowChanges the children already followed during the drag; otherwise they are
			// laid out once here for the final size.
			if (!showChanges) {
				Update();
			}
			// The form's own ratios are refreshed only now, since the handlers skipped them during
			// the drag; a top-level form has no parent and stores null.
			SetControlLocation();
			SetControlSize();
			if (control.Controls.Contains(capture)) {
				control.Controls.Remove(capture);
			}
			isResizing = false;
		}
		
		public bool PreserveAspectRatio
		{
			get {
				return preserveAspectRatio;
			}
			set {
				if (control is Form) {
					preserveAspectRatio = value;
				}
			}
		}
		
		public bool ReallocateMDIChildren
		{
			get {
				return reallocateMDIChildren;
			}
			set {
				if (control is Form) {
					reallocateMDIChildren = value;
				}
			}
		}
		
		public bool ResizeMDIChildren
		{
			get {
				return resizeMDIChildren;
			}
			set {
				if (control is Form) {
					resizeMDIChildren = value;
				}
			}
		}
		
		public bool ShowMask
		{
			get {
				return showMask;
			}
			set {
				if (control is Form) {
					showMask = value;
					// ShowMask and ShowChanges exclude each other, since turning one on clears the
					// other. Both may be off: the drag then shows the live form without a mask,
					// and children are laid out only at the end.
					if (showMask) {
						showChanges = false;
					}
				}
			}
		}
		
		public bool ShowChanges
		{
			get {
				return showChanges;
			}
			set {
				if (control is Form) {
					showChanges = value;
					if (showChanges) {
						showMask = false;
					}
				}
			}
		}
		
		public bool DisableControlAnchors
		{
			get {
				return disableControlAnchors;
			}
			set {
				if (control is Form) {
					disableControlAnchors = value;
				}
			}
		}
		
		public bool DisableTextBoxAutoSize
		{
			get {
				return disableTextBoxAutoSize;
			}
			set {
				if (control is Form) {
					disableTextBoxAutoSize = value;
				}
			}
		}
		
		public bool LabelAutoEllipsis
		{
			get {
				return labelAutoEllipsis;
			}
			set {
				if (control is Form) {
					labelAutoEllipsis = value;
				}
			}
		}
		
		public ContentsReallocationMode ContentsReallocationMode
		{
			get {
				return contentsReallocationMode;
			}
			set {
				if (control is Form) {
					contentsReallocationMode = value;
				}
			}
		}
		
		public ContentsResizeMode ContentsResizeMode
		{
			get {
				return contentsResizeMode;
			}
			set {
				if (control is Form) {
					contentsResizeMode = value;
				}
			}
		}
		
		public ContentsFontResizeMode ContentsFontResizeMode
		{
			get {
				return contentsFontResizeMode;
			}
			set {
				if (control is Form) {
					contentsFontResizeMode = value;
				}
			}
		}
		
		/// <summary>
		/// These two apply to any control and are read by that control's own Update when the
		/// contents mode is ControlSelected.
		/// </summary>
		public ReallocationMode ReallocationMode
		{
			get {
				return reallocationMode;
			}
			set {
				reallocationMode = value;
			}
		}
		
		public ResizeMode ResizeMode
		{
			get {
				return resizeMode;
			}
			set {
				resizeMode = value;
			}
		}
		
		public FontResizeMode FontResizeMode
		{
			get {
				return fontResizeMode;
			}
			set {
				// Forms and MdiClient keep the Disabled value set by the constructor, and the new
				// value is dropped for them.
				if (!(control is MdiClient || control is Form)) {
					fontResizeMode = value;
				}
			}
		}
		
		public void Update()
		{
			ExtendedControl parentExt = this;
			// Nothing is laid out in the designer.
			if (isDesignMode) {
				return;
			}
			// Settings come from the nearest Form at or above this control, or from the topmost
			// ancestor when none is a Form; each ancestor must be registered, or the dictionary
			// indexer in Get throws.
			while (!(parentExt.control is Form) && parentExt.control.Parent != null) {
				parentExt = ControlBroker.Get(parentExt.control.Parent);
			}
			foreach (Control child in control.Controls) {
				// The mask is left out of layout; its anchors already make it follow the form.
				if (child == capture) {
					continue;
				}
				ControlBroker.Get(child).Update(parentExt.preserveAspectRatio, parentExt.reallocateMDIChildren, parentExt.resizeMDIChildren, parentExt.disableControlAnchors, parentExt.disableTextBoxAutoSize, parentExt.labelAutoEllipsis, parentExt.contentsReallocationMode, parentExt.contentsResizeMode, parentExt.contentsFontResizeMode);
			}
		}
		
		public void Update(bool preserveAspectRatio, bool reallocateMDIChildren, bool resizeMDIChildren, bool disableControlAnchors, bool disableTextBoxAutoSize, bool labelAutoEllipsis, ContentsReallocationMode contentsReallocationMode, ContentsResizeMode contentsResizeMode, ContentsFontResizeMode contentsFontResizeMode)
		{
			// Target bounds come from the stored ratios and the parent's current size; for
			// example, left 0.25 with a parent now 400 wide gives x = 100, and Convert.ToInt32
			// rounds to the nearest integer.
			int x = Convert.ToInt32(left * control.Parent.Width);
			int y = Convert.ToInt32(top * control.Parent.Height);
			int w = Convert.ToInt32(width * control.Parent.Width);
			int h = Convert.ToInt32(height * control.Parent.Height);
			
			bool reallocateChildren = true;
			bool resizeChildren = true;
			bool modifiedLocation = false;
			bool modifiedSize = false;
			
			// A minimized child form keeps its bounds. Other controls are always eligible to move
			// and resize, while a child form follows the ancestor's ReallocateMDIChildren and
			// ResizeMDIChildren flags.
			if (control is Form) {
				if ((control as Form).WindowState == FormWindowState.Minimized) {
					return;
				}
				reallocateChildren = reallocateMDIChildren;
				resizeChildren = resizeMDIChildren;
			}
			
			// With anchors disabled, every control is pinned to the top-left so WinForms anchoring
			// does not act on these writes. With anchors enabled, any control anchored otherwise
			// is left entirely to WinForms, its children and font included.
			if (disableControlAnchors) {
				control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			} else {
				if (control.Anchor != (AnchorStyles.Top | AnchorStyles.Left)) {
					return;
				}
			}
			
			// TextBox-derived controls lose AutoSize so the computed height is kept, and labels
			// get AutoEllipsis so text cut off at a smaller size ends in an ellipsis.
			if (disableTextBoxAutoSize) {
				if (control is TextBoxBase) {
					control.AutoSize = false;
				}
			}
			
			if (labelAutoEllipsis) {
				if (control is Label) {
					(control as Label).AutoEllipsis = true;
				}
			}
			
			// isResizing is raised before any write, so this control's LocationChanged, Resize and
			// FontChanged handlers ignore the changes made here.
			if (isResizable) {
				isResizing = true;
				if (reallocateChildren) {
					// Worked case: with contents mode XAxis and the control's own mode All, only
					// Left is set, because any contents mode other than ControlSelected wins.
					if (contentsReallocationMode == ContentsReallocationMode.ControlSelected) {
						if (reallocationMode == ReallocationMode.All) {
							control.Left = x;
							control.Top = y;
							modifiedLocation = true;
						} else if (reallocationMode == ReallocationMode.XAxis) {
							control.Left = x;
							modifiedLocation = true;
						} else if (reallocationMode == ReallocationMode.YAxis) {
							control.Top = y;
							modifiedLocation = true;
						}
					} else if (contentsReallocationMode == ContentsReallocationMode.All) {
						control.Left = x;
						control.Top = y;
						modifiedLocation = true;
					} else if (contentsReallocationMode == ContentsReallocationMode.XAxis) {
						control.Left = x;
						modifiedLocation = true;
					} else if (contentsReallocationMode == ContentsReallocationMode.YAxis) {
						control.Top = y;
						modifiedLocation = true;
					}
				}
				if (resizeChildren) {
					// Worked case: with contents mode ControlSelected and the control's own
					// ResizeMode YAxis, only Height is set, and Width stays at its current value.
					if (contentsResizeMode == ContentsResizeMode.ControlSelected) {
						if (resizeMode == ResizeMode.All) {
							control.Width = w;
							control.Height = h;
							modifiedSize = true;
						} else if (resizeMode == ResizeMode.XAxis) {
							control.Width = w;
							modifiedSize = true;
						} else if (resizeMode == ResizeMode.YAxis) {
							control.Height = h;
							modifiedSize = true;
						}
					} else if (contentsResizeMode == ContentsResizeMode.All) {
						control.Width = w;
						control.Height = h;
						modifiedSize = true;
					} else if (contentsResizeMode == ContentsResizeMode.XAxis) {
						control.Width = w;
						modifiedSize = true;
					} else if (contentsResizeMode == ContentsResizeMode.YAxis) {
						control.Height = h;
						modifiedSize = true;
					}
					// A Form here is an MDI child; it lays out its own children with its own
					// settings. Any other control passes the same settings down, then scales its
					// font, which children scaled by then no longer inherit, so their font ratios
					// stay. Children are visited only when this control's size was written.
					if (modifiedSize) {
						if (control is Form) {
							if (!showChanges) {
								Update();
							}
						} else {
							foreach (Control child in control.Controls) {
								ControlBroker.Get(child).Update(preserveAspectRatio, reallocateMDIChildren, resizeMDIChildren, disableControlAnchors, disableTextBoxAutoSize, labelAutoEllipsis, contentsReallocationMode, contentsResizeMode, contentsFontResizeMode);
							}
							// With ControlSelected this control's FontResizeMode decides, while
							// Enabled forces scaling. The smaller candidate wins, floored at 0.1:
							// with ratios 0.0825 and 0.33 and a new size of 200 by 30, fw is 16.5
							// and fh is 9.9, so the font becomes 9.9.
							if (contentsFontResizeMode == ContentsFontResizeMode.ControlSelected && fontResizeMode == FontResizeMode.Enabled || contentsFontResizeMode == ContentsFontResizeMode.Enabled) {
								double fw = Convert.ToDouble(fontSizeWidth) * Convert.ToDouble(w);
								double fh = Convert.ToDouble(fontSizeHeight) * Convert.ToDouble(h);
								// Family, style, unit, character set and vertical flag are kept;
								// only the size changes.
								control.Font = new Font(control.Font.FontFamily, Convert.ToSingle(Math.Max(Math.Min(fw, fh), 0.1)), control.Font.Style, control.Font.Unit, control.Font.GdiCharSet, control.Font.GdiVerticalFont);
							}
						}
					}
				}
				// Bounds not written in this pass are re-read, so a control left in place keeps
				// its pixel position and its ratios follow the parent's new size.
				isResizing = false;
				if (!modifiedLocation) {
					SetControlLocation();
				}
				if (!modifiedSize) {
					SetControlSize();
				}
			}
		}
	}
	
	/// <summary>
	/// Static registry from each control to its ExtendedControl. Add ignores duplicates, while Get
	/// and Update throw for a control that was never added.
	/// </summary>
	internal static class ControlBroker
	{
		private static Dictionary<Control, ExtendedControl> controls = new Dictionary<Control, ExtendedControl>();

		public static void Add(Control c)
		{
			if (!controls.ContainsKey(c)) {
				controls.Add(c, new ExtendedControl(c));
			}
		}
		
		public static ExtendedControl Get(Control c)
		{
			return controls[c];
		}
		
		public static void Update(Control c)
		{
			controls[c].Update();
		}
		
		public static void Remove(Control c)
		{
			controls.Remove(c);
		}
		
		/// <summary>
		/// Each accessor registers the control first, so the first property read or write on a form
		/// builds entries for the form and every control currently inside it.
		/// </summary>
		public static bool GetPreserveAspectRatio(Control c)
		{
			Add(c);
			return controls[c].PreserveAspectRatio;
		}
		
		public static void SetPreserveAspectRatio(Control c, bool value)
		{
			Add(c);
			controls[c].PreserveAspectRatio = value;
		}
		
		public static bool GetReallocateMDIChildren(Control c)
		{
			Add(c);
			return controls[c].ReallocateMDIChildren;
		}
		
		public static void SetReallocateMDIChildren(Control c, bool value)
		{
			Add(c);
			controls[c].ReallocateMDIChildren = value;
		}
		
		public static bool GetResizeMDIChildren(Control c)
		{
			Add(c);
			return controls[c].ResizeMDIChildren;
		}
		
		public static void SetResizeMDIChildren(Control c, bool value)
		{
			Add(c);
			controls[c].ResizeMDIChildren = value;
		}
		
		public static bool GetShowMask(Control c)
		{
			Add(c);
			return controls[c].ShowMask;
		}
		
		public static void SetShowMask(Control c, bool value)
		{
			Add(c);
			controls[c].ShowMask = value;
		}
		
		public static bool GetShowChanges(Control c)
		{
			Add(c);
			return controls[c].ShowChanges;
		}
		
		public static void SetShowChanges(Control c, bool value)
		{
			Add(c);
			controls[c].ShowChanges = value;
		}
		
		public static bool GetDisableControlAnchors(Control c)
		{
			Add(c);
			return controls[c].DisableControlAnchors;
		}
		
		public static void SetDisableControlAnchors(Control c, bool value)
		{
			Add(c);
			controls[c].DisableControlAnchors = value;
		}
		
		public static bool GetDisableTextBoxAutoSize(Control c)
		{
			Add(c);
			return controls[c].DisableTextBoxAutoSize;
		}
		
		public static void SetDisableTextBoxAutoSize(Control c, bool value)
		{
			Add(c);
			controls[c].DisableTextBoxAutoSize = value;
		}
		
		public static bool GetLabelAutoEllipsis(Control c)
		{
			Add(c);
			return controls[c].LabelAutoEllipsis;
		}
		
		public static void SetLabelAutoEllipsis(Control c, bool value)
		{
			Add(c);
			controls[c].LabelAutoEllipsis = value;
		}
		
		public static ContentsReallocationMode GetContentsReallocationMode(Control c)
		{
			Add(c);
			return controls[c].ContentsReallocationMode;
		}
		
		public static void SetContentsReallocationMode(Control c, ContentsReallocationMode value)
		{
			Add(c);
			controls[c].ContentsReallocationMode = value;
		}
		
		public static ContentsResizeMode GetContentsResizeMode(Control c)
		{
			Add(c);
			return controls[c].ContentsResizeMode;
		}
		
		public static void SetContentsResizeMode(Control c, ContentsResizeMode value)
		{
			Add(c);
			controls[c].ContentsResizeMode = value;
		}
		
		public static ContentsFontResizeMode GetContentsFontResizeMode(Control c)
		{
			Add(c);
			return controls[c].ContentsFontResizeMode;
		}
		
		public static void SetContentsFontResizeMode(Control c, ContentsFontResizeMode value)
		{
			Add(c);
			controls[c].ContentsFontResizeMode = value;
		}
		
		public static ReallocationMode GetReallocationMode(Control c)
		{
			Add(c);
			return controls[c].ReallocationMode;
		}
		
		public static void SetReallocationMode(Control c, ReallocationMode value)
		{
			Add(c);
			controls[c].ReallocationMode = value;
		}
		
		public static ResizeMode GetResizeMode(Control c)
		{
			Add(c);
			return controls[c].ResizeMode;
		}
		
		public static void SetResizeMode(Control c, ResizeMode value)
		{
			Add(c);
			controls[c].ResizeMode = value;
		}
		
		public static FontResizeMode GetFontResizeMode(Control c)
		{
			Add(c);
			return controls[c].FontResizeMode;
		}
		
		public static void SetFontResizeMode(Control c, FontResizeMode value)
		{
			Add(c);
			controls[c].FontResizeMode = value;
		}
	}
}
