/*
 * Keeps one AIEditViewButton popup per frame, keyed by that frame's native element, and sends each
 * query or setting to the button of whichever frame is current. CreateButton and RemoveButton add
 * and drop the entry for the current frame. The getters and setters look up that same entry and do
 * nothing, or return a default, when the frame has none. Showing a button is gated by IsEnabled,
 * which combines the AI manager's validity with a stored option, and by AvailableOpen, which also
 * needs an active, non-minimized current frame.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI.Views;
using System.Windows;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Controls.Widgets;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Talretec.Controls.Manager
{
    public class AIEditViewButtonManager : IDisposable
    {
        /// <summary>
        /// Reads false whenever the AI manager is not valid, whatever the stored option says; the
        /// setter writes the option without that check.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (this.Engine.OfficeAIManager.IsValid() == false)
                    return false;
                return this.Engine.RecentManager.OptionEditAIEditViewButton;
            }
            set
            {
                this.Engine.RecentManager.OptionEditAIEditViewButton = value;

                // Turning the option off closes the tracked buttons of all frames, not only the
                // current one; turning it on opens nothing here.
                if (value == false)
                {
                    foreach(var button in this.aiEditViewButtons.Values)
                    {
                        button.IsOpen = false;
                    }
                }
            }
        }

        private Boolean disposed;

        /// <summary>
        /// The key is a frame's native element from GetNativeImpl, which is also set as that
        /// button's PlacementTarget, so each frame holds at most one button.
        /// </summary>
        private IDictionary<FrameworkElement, AIEditViewButton> aiEditViewButtons = new Dictionary<FrameworkElement, AIEditViewButton>();
        private Engine Engine { get; set; }
        public AIEditViewButtonManager(Engine engine)
        {
            this.Engine = engine;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops; the buttons are disposed but the
        /// dictionary itself is not cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.UnregisterEvent();
                foreach (var button in this.aiEditViewButtons.Values)
                {
                    button.Dispose();
                }
                this.Engine = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Attached to every button's Commanding event in CreateButton; it opens the dialog only
        /// when the sender is an AIEditViewButton and the args are mouse event args, so any other
        /// raise of the event is ignored.
        /// </summary>
        public void OpenAIEditViewDlg_Commanding(object sender, EventArgs e)
        {
            if (sender == null || e == null || !(sender is AIEditViewButton) || !(e is System.Windows.Input.MouseEventArgs))
                return;

            (sender as AIEditViewButton).OpenAIEditViewDlg();
        }

        public void Init(FrameWindow frame = null)
        {
        }

        /// <summary>
        /// Dereferences FrameSite and CurrentFrame with no null checks, so every method that calls
        /// it assumes a current frame exists; AvailableOpen is the only place that tests them.
        /// </summary>
        private FrameworkElement GetParentElement()
        {
            return this.Engine.FrameSite.CurrentFrame.GetNativeImpl();
        }

        /// <summary>
        /// The conditions short-circuit in order, so a null frame site or frame yields false before
        /// WindowState and IsActive are read.
        /// </summary>
        private bool AvailableOpen()
        {
            return IsEnabled &&
                this.Engine.FrameSite != null && 
                this.Engine.FrameSite.CurrentFrame != null && 
                this.Engine.FrameSite.CurrentFrame.WindowState != WindowState.Minimized &&
                this.Engine.FrameSite.CurrentFrame.IsActive;
        }

        public void CreateButton()
        {
            AIEditViewButton button = null;
            var parentElement = GetParentElement();
            // The lookup and early return make CreateButton idempotent per frame: a second call
            // for the same frame keeps the existing button. They also stop Dictionary.Add below
            // from throwing on a duplicate key.
            this.aiEditViewButtons.TryGetValue(parentElement, out button);
            if (button != null) return;

            button = new AIEditViewButton(this.Engine);
            button.Commanding += OpenAIEditViewDlg_Commanding;
            button.PlacementTarget = parentElement;

            this.aiEditViewButtons.Add(parentElement, button);
        }

        public void RemoveButton()
        {
            AIEditViewButton button = null;
            var parentElement = GetParentElement();
            this.aiEditViewButtons.TryGetValue(parentElement, out button);
            if (button == null) return;

            // The entry is dropped before the button is disposed, so later lookups for this frame
            // find nothing and return their defaults.
            this.aiEditViewButtons.Remove(parentElement);

            button.Dispose();
        }

        public void MovePosition(int posX, int posY)
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return;

            var frame = this.Engine.FrameSite.CurrentFrame;
            // The button is closed rather than moved when the frame is minimized, has no native
            // element, or its element is not the button's placement target.
            if (frame == null || frame.WindowState == WindowState.Minimized)
            {
                button.IsOpen = false;
                return;
            }

            var parent = frame.GetNativeImpl();
            if (parent == null)
            {
                button.IsOpen = false;
                return;
            }
            if (parent != button.PlacementTarget)
            {
                button.IsOpen = false;
                return;
            }


            // The incoming offsets are device pixels converted to DIPs before being stored on the
            // button; the false argument is passed only for the vertical value.
            var posXDip = CoordinateUtil.PixelToDip(posX);
            var posYDip = CoordinateUtil.PixelToDip(posY, false);

            button.HorizontalOffset = posXDip;
            button.VerticalOffset = posYDip;
        }

        public int GetPosition(bool isPosX)
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return 0;

            // Returns the stored DIP offsets truncated toward zero, not converted back to pixels,
            // so a value passed to MovePosition need not read back as the same number.
            if (isPosX)
            {
                return (int)button.HorizontalOffset;
            }
            else
            {
                return (int)button.VerticalOffset;
            }
        }

        public bool GetIsOpen()
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return false;

            return button.IsOpen;
        }

        public void SetIsOpen(bool isOpen)
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return;

            // Closing always applies, but an open request is dropped silently while AvailableOpen
            // is false.
            if (isOpen && AvailableOpen() == false)
                return;

            button.IsOpen = isOpen;
        }

        public bool GetIsHide()
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return false;

            return button.IsHide;
        }

        /// <summary>
        /// IsHide is recorded even when the frame cannot open now. Hiding always closes the button;
        /// unhiding opens it only on an available frame.
        /// </summary>
        public void SetIsHide(bool isHide)
        {
            // When the feature is disabled nothing is recorded at all, not even IsHide.
            if (IsEnabled == false)
                return;

            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return;

            button.IsHide = isHide;

            if (isHide == false && AvailableOpen() == false)
                return;

            // Hiding sets IsOpen false, while unhiding on an available frame sets it true.
            button.IsOpen = !isHide;
        }

        public bool GetIsAutoPosition()
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return false;

            return button.IsAutoPosition;
        }

        public void SetIsAutoPosition(bool isAutoPosition)
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            if (button == null) return;

            button.IsAutoPosition = isAutoPosition;
        }

        public Visibility GetPopupVisibility()
        {
            AIEditViewButton button = null;
            this.aiEditViewButtons.TryGetValue(GetParentElement(), out button);
            // A frame without a button reports Hide.
            if (button == null) return Visibility.Hide;

            return button.GetPopupVisibility();
        }
    }
}
