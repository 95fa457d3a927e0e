/*
 * Hosts a floating, captioned menu in a WPF Popup whose child is a ToolBarBorderImpl wrapping a
 * vertically stacked Menu. The border's caption drag and close events become native window moves
 * through MoveWindow and calls to ClosePopup. The native handle is read lazily from the child's
 * HwndSource and cached until ClosePopup or Dispose clears it. Move, GetRect, Show, Hide and
 * SetTopMost do nothing while no handle is known. Focus entering the popup is handed back to the
 * owning frame window, and Focused, Close and Openning are raised for the wrapping view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;

namespace Talretec.Controls.Native
{   
    public sealed class FloatingPopupImpl : Popup, IDisposable
    {


		/// <summary>
		/// Cached native window handle. Zero means it has not been resolved yet or was cleared by
		/// ClosePopup or Dispose, and in either case the Hwnd getter tries again.
		/// </summary>
		private IntPtr hwnd = IntPtr.Zero;





        /// <summary>
        /// Frame window that receives keyboard focus when the popup is clicked or focused. Dispose
        /// sets it to null, which turns that redirection off.
        /// </summary>
        FrameWindowImpl frameWindowRef;
        /// <summary>
        /// Created in the constructor and used as the popup's Child, so it carries the caption, the
        /// drag and close events and the menu.
        /// </summary>
        ToolBarBorderImpl partToolBarBorder;  

        /// <summary>
        /// Caption Property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption",
                typeof(string),
                typeof(FloatingPopupImpl),
                new PropertyMetadata(string.Empty));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            // Writes the dependency property and copies the value to the border, which displays
            // it. The border is created in the constructor, so it exists for any caller after
            // construction.
            set { 
                SetValue(CaptionProperty, value);
                this.partToolBarBorder.Caption = value;
            }
        }

        /// <summary>
        /// Forwarded to the border rather than stored here. It reads null and ignores writes if the
        /// border is missing.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.partToolBarBorder == null
                    ? null
                    : this.partToolBarBorder.FontFamily;
            }
            set
            {
                if (this.partToolBarBorder != null)
                {
                    this.partToolBarBorder.FontFamily = value;
                }
            }
        }
        
        /// <summary>
        /// Menu shown inside the border. The wrapping view inserts item visuals into its Items at
        /// the same indexes as its own item list. Assigning Content only replaces this field; the
        /// border keeps the menu it was given in the constructor.
        /// </summary>
        Menu menu;
        public Menu Content
        {
            get { return this.menu; }
            set { this.menu = value; }
        }

        static FloatingPopupImpl()
        {
            // Points the default style lookup at this type, so a theme style keyed on
            // FloatingPopupImpl applies to it.
            FloatingPopupImpl.DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingPopupImpl),
                new FrameworkPropertyMetadata(typeof(FloatingPopupImpl)));
        }

        public IntPtr Hwnd
        {
            get
            {
                // Resolved only when no handle is cached and a child exists.
                // PresentationSource.FromVisual yields an HwndSource only while the child is
                // hosted in a window, which for a popup means while it is open, so before opening
                // this returns zero.
                if (this.hwnd == IntPtr.Zero
                    && this.Child != null)
                {                 
                    var hwndSource
                        = PresentationSource.FromVisual(this.Child) as System.Windows.Interop.HwndSource;
                    if (hwndSource != null)
                    {
                        this.hwnd = hwndSource.Handle;
                    }
                }
                return this.hwnd;
            }
        }


        public FloatingPopupImpl(Engine engine,FrameWindowImpl frameWindowImpl)
        {
            this.UseLayoutRounding = true;
            this.SnapsToDevicePixels = true;
            this.Focusable = false;
            this.frameWindowRef = frameWindowImpl;           
            // Custom placement with a zero rectangle. The window is positioned afterwards through
            // Move, which moves the native window directly.
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0, 0, 0, 0);
            // The frame's flow direction is copied once; later changes on the frame are not
            // followed here.
            this.FlowDirection = frameWindowImpl.FlowDirection;            
            this.menu = new Menu();
                   
            // A StackPanel items panel lays the menu items out one under another.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(StackPanel));  
            // Not a main menu, so WPF does not route Alt key activation to it.
            this.menu.IsMainMenu = false;
            ItemsPanelTemplate template = new ItemsPanelTemplate();    
            template.VisualTree = factory;    
            this.menu.ItemsPanel = template;                        
            this.menu.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            // The background is taken from the engine's skin dictionary entry and cast to
            // SolidColorBrush, so that entry has to hold one.
            this.menu.Background = (SolidColorBrush)engine.SkinManager.Dic["Control.Background.Default"];
            partToolBarBorder = new ToolBarBorderImpl();
            if (partToolBarBorder != null)
            {
                // Caption drags move the native window, and the border's close request closes the
                // popup. Both are detached again in UnregisgerEvent.
                partToolBarBorder.CaptionDrag += new WindowMoveEventHandler(toolBarBorder_CaptionDrag);
                partToolBarBorder.Close += new EventHandler(toolBarBorder_Close);
            }     
            
            partToolBarBorder.Content = this.menu;           
            this.Child = partToolBarBorder;  
  
        }

		#region "Event"

        EventHandler handlerFocused;
		public event EventHandler Focused
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.handlerFocused;                
                // Lock-free subscribe. The delegate that was read is combined with value and
                // written back only if the field still holds it. If another thread changed the
                // field in between, CompareExchange returns the newer delegate and the loop
                // retries with it.
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler
                        = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerFocused, combinedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.handlerFocused;                
                // Same retry loop as add, using Delegate.Remove. Removing a handler that was never
                // added leaves the list unchanged.
                do
                {
                    previousHandler = currentHandler;
                    EventHandler removedHandler
                        = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerFocused, removedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
        }


        EventHandler handlerClose;
		public event EventHandler Close
        {
            add
            {
                EventHandler previousHandler;
                // Same compare-and-swap loop as Focused, on the Close handler list.
                EventHandler currentHandler = this.handlerClose;                
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler
                        = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerClose, combinedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.handlerClose;                
                do
                {
                    previousHandler = currentHandler;
                    EventHandler removedHandler
                        = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerClose, removedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
        }

        RoutedEventHandler handlerOpenning;
        public event RoutedEventHandler Openning
        {
            add
            {
                RoutedEventHandler previousHandler;
                // Same compare-and-swap loop, on the Openning handler list.
                RoutedEventHandler currentHandler = this.handlerOpenning;
                do
                {
                    previousHandler = currentHandler;
                    RoutedEventHandler combinedHandler
                        = (RoutedEventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerOpenning, combinedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
            remove
            {
                RoutedEventHandler previousHandler;
                RoutedEventHandler currentHandler = this.handlerOpenning;
                do
                {
                    previousHandler = currentHandler;
                    RoutedEventHandler removedHandler
                        = (RoutedEventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerOpenning, removedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
        }
        #endregion

        #region "Dispose"
        private bool disposed = false;
        
        /// <summary>
        /// Releases event links and references. The disposed flag turns any later call into a
        /// no-op.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            { 
                // Border events and handler lists are detached before the frame reference is
                // dropped.
                UnregisgerEvent();
                this.hwnd = IntPtr.Zero;                     
                this.frameWindowRef = null;                
                // Setting Caption also clears the border's caption, because the setter writes
                // through to it.
                this.Caption = null;
                this.hwnd = IntPtr.Zero;
             }

            disposed = true;
        }

        private void UnregisgerEvent()
        {
            if (this.partToolBarBorder != null)
            {
                // A new delegate over the same instance method compares equal to the one attached
                // in the constructor, so this removes it.
                this.partToolBarBorder.CaptionDrag -= new WindowMoveEventHandler(toolBarBorder_CaptionDrag);
                this.partToolBarBorder.Close -= new EventHandler(toolBarBorder_Close);
            }
            
            ExtensionMethods.Dispose(this.handlerFocused);
            ExtensionMethods.Dispose(this.handlerClose);
            ExtensionMethods.Dispose(this.handlerOpenning);
        }

        #endregion


        #region "View"

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
               

        #endregion



        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // If keyboard focus is not inside the popup, a click hands focus to the frame window,
            // so the frame keeps keyboard focus while the popup is used with the mouse.
            if (this.frameWindowRef != null
                && !this.IsKeyboardFocusWithin)
            {
                this.frameWindowRef.Focus();
            }
            
            // Focused is then raised on every left press, whether or not focus moved, with the
            // mouse args as event data.
            if (this.handlerFocused != null)
            {
                this.handlerFocused(this, e);
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            // Focus arriving in the popup from outside is redirected to the frame window. The
            // IsKeyboardFocused check skips the call when the frame already has focus.
            if (this.frameWindowRef != null
                && !this.IsKeyboardFocusWithin 
                && !this.frameWindowRef.IsKeyboardFocused)
            {
                this.frameWindowRef.Focus();
            }
        }




        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Openning fires each time IsOpen turns true. The wrapping view uses it to build and
            // refresh its items just as the popup is shown.
            if (e.Property == Popup.IsOpenProperty
                && (bool)e.NewValue == true)
            {
                if (this.handlerOpenning != null)
                {
                    this.handlerOpenning(e, null);
                }
            }
        }
        

        void toolBarBorder_CaptionDrag(object sender, Point lastMousePoint, MouseEventArgs e)
        {
            // The current pointer position is turned into screen DIPs and compared with
            // lastMousePoint in the same space, giving the drag delta.
            Point ptDip = CoordinateUtil.GetScreenPoint(this.partToolBarBorder, e.GetPosition(this.partToolBarBorder));
            if (this.Hwnd != IntPtr.Zero)
            {
                Rect popupRc = CoordinateUtil.GetWindowRect(this.Hwnd);
                // Example: a window rect at (100, 50), a last mouse point of (120, 60) and a
                // current point of (130, 65) give a new top-left of (110, 55), so the window
                // follows the pointer.
                double left = popupRc.Left + (ptDip.X - lastMousePoint.X);
                double top = popupRc.Top + (ptDip.Y - lastMousePoint.Y);
                Move(left, top);                
            }
        }

        void toolBarBorder_Close(object sender, EventArgs e)
        {
            ClosePopup();
        }
       

        public void ClosePopup()
        {
            // Clearing the cached handle makes the next open resolve the handle of its new
            // HwndSource. Close is then raised with null event args.
            this.IsOpen = false;
            this.hwnd = IntPtr.Zero;
            if (this.handlerClose != null)
            {
                this.handlerClose(this, null);
            }
        }       

        public void MoveCursorPos(bool isMoveCursor)
        {
            // With isMoveCursor false the point stays at (0, 0), so the cursor goes to the pixel
            // position converted from the screen origin.
            Point ptDip = new Point();
            if (isMoveCursor == true)
            {
                Rect captionLabelRect = CoordinateUtil.GetScreenRect(this.partToolBarBorder.captionLabel);
                // Centre of the caption label: a label at (200, 100) that is 80 by 20 DIPs gives
                // (240, 110).
                ptDip.Offset(captionLabelRect.Left + (captionLabelRect.Width / 2), captionLabelRect.Top + (captionLabelRect.Height / 2));
            }
            Point ptPixel = CoordinateUtil.DipPointToPixelPoint(ptDip);
            // SetCursorPos takes physical pixels, which is why the point is converted from DIPs
            // and truncated to int.
            NativeMethods.SetCursorPos((int)ptPixel.X, (int)ptPixel.Y);
        }

        /// <summary>
        /// The current window size is passed to MoveWindow; any open color-picker popup is closed
        /// first. Nothing happens while the handle is unknown.
        /// </summary>
        public void Move(double dipX, double dipY)
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                this.HideColorPickerPopup();

                // The target point and both corners of the current rectangle are converted to
                // pixels, so the width and height passed on keep the window's present pixel size.
                // For example, if the conversion scales by 1.5, a 200 by 100 DIP window gives 300
                // by 150.
                Point ptPixel = CoordinateUtil.DipPointToPixelPoint(new Point(dipX, dipY));
                Rect currentRc = CoordinateUtil.GetWindowRect(this.Hwnd);
                Point ptTopLeftPixel = CoordinateUtil.DipPointToPixelPoint(currentRc.TopLeft);
                Point ptBottomRightPixel = CoordinateUtil.DipPointToPixelPoint(currentRc.BottomRight);
                int widthPixel = (int)Math.Round(ptBottomRightPixel.X - ptTopLeftPixel.X);
                int heightPixel = (int)Math.Round(ptBottomRightPixel.Y - ptTopLeftPixel.Y);
                bool bMove = NativeMethods.MoveWindow(this.Hwnd, (int)ptPixel.X, (int)ptPixel.Y, widthPixel, heightPixel, true);
            }
        }

        public Rect GetRect()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                Rect popupRc = CoordinateUtil.GetWindowRect(this.Hwnd);
                // Position comes from the native window rectangle and size from the popup's WPF
                // layout. Without a handle, Rect.Empty is returned.
                return new Rect(popupRc.Left, popupRc.Top, this.ActualWidth, this.ActualHeight);
            }
            return Rect.Empty;
        }

        public void Show()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                // The Hwnd getter above fills hwnd, so the field is current here. SW_SHOWNA shows
                // the window without activating it.
                NativeMethods.ShowWindow(this.hwnd, NativeMethods.SW_SHOWNA);
            }
        }

        public void Hide()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                // Any open color picker popup is closed first, so it is not left visible over a
                // hidden window.
                this.HideColorPickerPopup();
                NativeMethods.ShowWindow(this.hwnd, NativeMethods.SW_HIDE);
            }
        }

        public void SetTopMost()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                // Same call as Show: the window is shown without activation, and no z-order flags
                // are passed.
                NativeMethods.ShowWindow(this.hwnd, NativeMethods.SW_SHOWNA);
            }
        }


        //Private
        private void HideColorPickerPopup()
        {
            //close the color picker popup if one is still open
            object obj = Views.Util.FindChildByType<ColorPickerDefaultPaletteImpl>(this);
            if (obj != null)
            {
                (obj as ColorPickerDefaultPaletteImpl).CloseThemePopup();
            }
        }

    }
}
