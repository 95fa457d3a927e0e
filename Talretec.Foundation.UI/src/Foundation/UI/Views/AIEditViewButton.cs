/*
 * Provides a 32×32 popup toolbar button for the AI edit view that opens the shared "AIPopup"
 * web-view popup near a point given by the AI manager. It also reports that popup's visibility for
 * the current frame, closes its own popup when the frame is deactivated, and builds its tooltip
 * from a localized label plus the first shortcut bound to DramezaAIWebViewPopup.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;

namespace Talretec.Foundation.UI.Views
{
    public class AIEditViewButton : Controls.Views.PopupButton
    {
        private string ToolTipString = null;

        private bool hide = false;
        /// <summary>
        /// Initializes a new instance of the AIEditViewButton class.
        /// </summary>
        public AIEditViewButton(Controls.Engine engine)
            : base(engine)
        {
            Width = 32;
            Height = 32;

            this.Image = Engine.ImageManager.GetImage("editview_ai.xaml");
            this.Placement = PlacementMode.Relative;

            IsOpen = false;
            // ToolTipString is still null at this point, so the tooltip set by this assignment
            // holds only the shortcut part, or is empty.
            IsHide = true;

            StaysOpen = true;

            SetTourPopup();

            // Subscribes to the frame that is current during construction, and closes the popup
            // whenever that frame loses activation.
            Engine.FrameSite.CurrentFrame.Deactivated += new FrameEventHandler((object s, EventArgs e) =>
            {
                if (IsOpen == true)
                {
                    this.IsOpen = false;
                }
            });

            ToolTipString = Engine.StringManager.GetString("IDS_Assistant", false);

        }

        private void SetTourPopup()
        {
            Engine?.TourManager?.SetPlacementTarget("IDC_DraftAiTour", GetNativeImpl());
        }

        public bool IsHide
        {
            get
            {
                return hide;
            }
            set
            {
                // Only assigning true rebuilds the tooltip, so a label "Assistant" with shortcut
                // "Ctrl+K" becomes "Assistant <Ctrl+K>", and no bound shortcut clears it.
                // Assigning false leaves the tooltip as it was.
                if (value == true)
                {
                    var shortCut = Engine.FrameSite.GetFirstShortCutString("DramezaAIWebViewPopup");
                    if (shortCut != null)
                        this.ToolTip = ToolTipString + " <" + shortCut + ">";
                    else
                        this.ToolTip = "";
                    
                }
                hide = value;
            }
        }

        private bool disposed = false;

        /// <summary>
        /// Runs at most once, and releases the image and engine references only when disposing is
        /// true, before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Image = null;
                UnregisterEvent();
                Engine = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {

        }
        
        public void OpenAIEditViewDlg()
        {
            System.Windows.Point pt = Engine.OfficeAIManager.GetPopupPoint();
            // Moves the popup 10 pixels down, converted to device-independent units, and passes
            // NaN for both size arguments.
            pt.Y += Talretec.Controls.CoordinateUtil.PixelToDip(10);

            Engine.WebViewPopupManager.Show("AIPopup", pt.X, pt.Y, Double.NaN, Double.NaN);
        }
        /// <summary>
        /// Returns the enum's default value unless AIPopup exists and is owned by the current
        /// frame's window, so a popup opened from another frame also reports the default.
        /// </summary>
        public AttrType.Visibility GetPopupVisibility()
        {
            if (Engine == null || Engine.WebViewPopupManager == null)
            {
                return default(AttrType.Visibility);
            }

            var popup = Engine.WebViewPopupManager.GetPopup("AIPopup");

            if (popup == null || popup.Owner == null || popup.Owner != Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window)
            {
                return default(AttrType.Visibility);
            }
            else
            {
                return popup.Visibility;
            }

        }
    }
}
