/*
 * Shows a modal message box. The public Show overloads fill in default captions, the title and the
 * icon. The private Show builds a MessageBoxImpl window, picks its owner and placement, prepares
 * focus and mouse-capture state, runs ShowDialog and returns the stored result. Each caption
 * carries a mnemonic suffix such as "(&Y)" chosen by button position, the same suffixes
 * MessageBoxImpl appends when a caption has none. In ActiveX mode the engine's host window is
 * disabled while the dialog is up and enabled again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media.Imaging;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using System.Windows;
using System.Windows.Interop;

namespace Talretec.Controls
{
    public sealed class MessageBox
    {
        /// <summary>
        /// Win32 message that asks the window holding mouse capture to cancel modes such as
        /// capture; it is sent just before the modal dialog opens.
        /// </summary>
        private const int WM_CANCELMODE = 0x001F;

        /// <summary>
        /// Access-key suffixes appended to button captions; MessageBoxImpl.IsExistMnemonic detects
        /// this "(&amp;c)" form so that a second suffix is not appended.
        /// </summary>
        public static readonly String MnemonicO = "(&O)";
        public static readonly String MnemonicC = "(&C)";
        public static readonly String MnemonicY = "(&Y)";
        public static readonly String MnemonicN = "(&N)";
        public static readonly String MnemonicA = "(&A)";
        public static readonly String MnemonicR = "(&R)";
        public static readonly String MnemonicI = "(&I)";

        /// <summary>
        /// Each value fixes the number and order of buttons; position N in the caption array maps
        /// to a Result through MessageBoxImpl.GetButtonResult.
        /// </summary>
        public enum ButtonStyle
        {
            Ok,
            OkCancel,
            YesNo,
            YesNoCancel,
            YesNoAllCancel,
            AbortRetryIgnore,
            RetryCancel,
        }

        public enum IconStyle
        {
            None,
            Information,
            Error,
            Warning,
            Question,
        }

        /// <summary>
        /// None is what the dialog reports when it closes without a button, the timer, Esc or the
        /// title close button storing a result.
        /// </summary>
        public enum Result
        {
            None,
            Yes,
            Ok,
            No,
            Cancel,
            Abort,
            Retry,
            Ignore,
            All,
        }

        /// <summary>
        /// Returns only the Result and never shows the don't-show-again check box; null captions
        /// become the localized defaults for buttonStyle, and an empty title becomes the
        /// application name.
        /// </summary>
        public static Result Show(Engine engine, String message, String title = "", ButtonStyle buttonStyle = ButtonStyle.Ok,
                                    IconStyle iconStyle = IconStyle.Information, String[] buttonCaptions = null, IntPtr? ownerHandle = null, int autoCloseSecond = 0)
        {
            if (buttonCaptions == null)
                buttonCaptions = GetButtonCaptions(engine.StringManager, buttonStyle);

            return Show(engine, message, string.IsNullOrEmpty(title) ? engine.StringManager.AppName : title, buttonStyle, GetIcon(engine, iconStyle), iconStyle, buttonCaptions, ownerHandle, false, autoCloseSecond).Key;
        }

        /// <summary>
        /// Like the plain overload, but when isShowDontAgain is true a localized check box is
        /// added, and the returned pair also carries whether that box ended checked.
        /// </summary>
        public static KeyValuePair<Result, bool> Show(Engine engine, bool isShowDontAgain, String message, String title = "", ButtonStyle buttonStyle = ButtonStyle.Ok,
                                    IconStyle iconStyle = IconStyle.Information, String[] buttonCaptions = null, IntPtr? ownerHandle = null, int autoCloseSecond = 0)
        {
            if (buttonCaptions == null)
                buttonCaptions = GetButtonCaptions(engine.StringManager, buttonStyle);

            return Show(engine, message, string.IsNullOrEmpty(title) ? engine.StringManager.AppName : title, buttonStyle, GetIcon(engine, iconStyle), iconStyle, buttonCaptions, ownerHandle, isShowDontAgain, autoCloseSecond);
        }

        /// <summary>
        /// Returns Cancel without showing anything when the current frame forbids in-place dialogs.
        /// Otherwise it builds the window, picks an owner, sets topmost state for error boxes,
        /// releases mouse capture, activates the right frame, then blocks in ShowDialog.
        /// </summary>
        private static KeyValuePair<Result, bool> Show(Engine engine, String message, String title, ButtonStyle buttonStyle, Image iconImage, IconStyle iconStyle, String[] buttonCaptions,
                                    IntPtr? ownerHandle = null, bool isShowDontAgain = false, int autoCloseSecond = 0)
        {
            if (engine != null && engine.FrameSite.CurrentFrame != null && !engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog)
                return new KeyValuePair<Result, bool>(Result.Cancel, false);

            // An empty don't-again caption makes MessageBoxImpl leave out the check box.
            MessageBoxImpl messageBox = new MessageBoxImpl(engine, buttonStyle, isShowDontAgain ? engine.StringManager.GetString("IDS_DontAgain", false) : "", autoCloseSecond, buttonCaptions);
            messageBox.Title = title;
            messageBox.Message = message;

            if (iconImage != null)
                messageBox.IconImage = iconImage.Source as BitmapSource;

            if (engine.FrameSite.CurrentFontFamily != null)
                messageBox.FontFamily = engine.FrameSite.CurrentFontFamily;

            messageBox.FlowDirection = engine.FrameSite.IsRtlLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            // A zero handle is treated like no handle and falls through to DialogImpl.FindOwner.
            if (ownerHandle.HasValue && ownerHandle.Value != IntPtr.Zero)
            {
                Window owner = DialogImpl.FindWindow(ownerHandle.Value);

                if (owner != null)
                {
                    // Only a loaded window is assigned as Owner; for an unloaded one the box is
                    // centered on the screen instead.
                    if (owner.IsLoaded)
                        messageBox.Owner = owner;
                    else
                    {
                        messageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                }
                else
                {
                    // No WPF window matches the handle, so the handle becomes a native owner and
                    // its screen rectangle is stored; a non-empty OwnerRect makes MessageBoxImpl
                    // reposition the box when its handle is created.
                    WindowInteropHelper helper = new WindowInteropHelper(messageBox);
                    helper.Owner = ownerHandle.Value;

                    if (ownerHandle != IntPtr.Zero)
                    {
                        RECT rect = new RECT();
                        NativeMethods.GetWindowRect(ownerHandle.Value, out rect);

                        messageBox.OwnerRect = new Rect(rect.left, rect.top, rect.Width, rect.Height);
                    }
                }
            }
            else
            {
                messageBox.Owner = DialogImpl.FindOwner();
            }

            // Error boxes stay topmost when there is no loaded current frame; otherwise topmost is
            // set and then cleared, and an inactive owner is activated or made visible.
            if (iconStyle == IconStyle.Error)
            {
                if (engine.FrameSite.CurrentFrame == null || (engine.FrameSite.CurrentFrame != null && !engine.FrameSite.CurrentFrame.IsLoaded))
                    messageBox.Topmost = true;
                else
                {
                    messageBox.Topmost = true;
                    messageBox.Topmost = false;

                    if (messageBox.Owner != null && messageBox.Owner.IsActive == false)
                    {
                        if (messageBox.Owner.Visibility == Visibility.Visible)
                        {
                            messageBox.Owner.Activate();
                        }
                        else
                        {
                            messageBox.Owner.Visibility = Visibility.Visible;
                        }
                    }
                }
            }

            IntPtr ptrCapture = NativeMethods.GetCapture();
            if (ptrCapture != IntPtr.Zero)
                NativeMethods.SendMessage(ptrCapture, WM_CANCELMODE, 0, 0);

            // A visible frame-window owner is activated; otherwise the current frame is activated
            // only if the box has neither a WPF nor a native owner, and the frame is inactive and
            // visible with no system dialog handle.
            FrameWindowImpl owner2 = messageBox.Owner as FrameWindowImpl;
            if (owner2 != null && owner2.IsVisible)
            {
                owner2.Activate();
            }
            else if(engine != null && engine.FrameSite != null && engine.FrameSite.CurrentFrame != null)
            {
                WindowInteropHelper helper = new WindowInteropHelper(messageBox);
                if( messageBox.Owner == null &&
                    helper.Owner == IntPtr.Zero &&
                    engine.FrameSite.CurrentFrame.IsActive == false &&
                    engine.FrameSite.GetSystemDialogHandle( engine.FrameSite.CurrentFrame ) == IntPtr.Zero &&
                    engine.FrameSite.CurrentFrame.IsVisible() == true)
                {
                    engine.FrameSite.CurrentFrame.Activate();
                }
            } 

            // In ActiveX mode the engine's owner handle replaces any native owner set above, and
            // that window is disabled so it takes no input while the box is up.
            if (engine != null && engine.ActiveXMode == true)
            {
                WindowInteropHelper helper = new WindowInteropHelper(messageBox);
                helper.Owner = engine.Owner;
                NativeMethods.EnableWindow(engine.Owner, false);
            }

            // Blocks until the box closes; the host window is enabled again only after this
            // returns.
            messageBox.ShowDialog();

            if (engine != null && engine.ActiveXMode == true)
            {
                NativeMethods.EnableWindow(engine.Owner, true);
            }

            // IsDontAgain reflects the check box as of its last Commanding event.
            return new KeyValuePair<Result, bool>(messageBox.Result, messageBox.IsDontAgain);
        }

        /// <summary>
        /// Builds localized captions in the order GetButtonResult expects. For example, YesNoCancel
        /// gives IDS_Yes, IDS_No and IDS_Cancel followed by (&amp;Y), (&amp;N) and (&amp;C). Ok
        /// uses (&amp;Y), and Cancel uses (&amp;N) in OkCancel and RetryCancel. Any other style
        /// returns null, and the dialog then has no buttons.
        /// </summary>
        private static String[] GetButtonCaptions(StringManager stringManager, ButtonStyle buttonStyle)
        {
            if (buttonStyle == ButtonStyle.Ok)
            {
                return new String[] { stringManager.GetString("IDS_Ok", false) + MessageBox.MnemonicY };
            }
            else if (buttonStyle == ButtonStyle.OkCancel)
            {
                return new String[] { stringManager.GetString("IDS_Ok", false) + MessageBox.MnemonicY,
                                            stringManager.GetString("IDS_Cancel", false) + MessageBox.MnemonicN,
                };
            }
            else if (buttonStyle == ButtonStyle.YesNo)
            {
                return new String[] { stringManager.GetString("IDS_Yes", false) + MessageBox.MnemonicY,
                                            stringManager.GetString("IDS_No", false) + MessageBox.MnemonicN,
                };
            }
            else if (buttonStyle == ButtonStyle.YesNoCancel)
            {
                return new String[] { stringManager.GetString("IDS_Yes", false) + MessageBox.MnemonicY,
                                            stringManager.GetString("IDS_No", false) + MessageBox.MnemonicN,
                                            stringManager.GetString("IDS_Cancel", false) + MessageBox.MnemonicC,
                };
            }
            else if (buttonStyle == ButtonStyle.YesNoAllCancel)
            {
                return new String[] { stringManager.GetString("IDS_Yes", false) + MessageBox.MnemonicY,
                                            stringManager.GetString("IDS_No", false) + MessageBox.MnemonicN,
                                            stringManager.GetString("IDS_All", false) + MessageBox.MnemonicA,
                                            stringManager.GetString("IDS_Cancel", false) + MessageBox.MnemonicC,
                };
            }
            else if (buttonStyle == ButtonStyle.AbortRetryIgnore)
            {
                return new String[] { stringManager.GetString("IDS_Abort", false) + MessageBox.MnemonicA,
                                            stringManager.GetString("IDS_Retry", false) + MessageBox.MnemonicR,
                                            stringManager.GetString("IDS_Ignore", false) + MessageBox.MnemonicI,
                };
            }
            else if (buttonStyle == ButtonStyle.RetryCancel)
            {
                return new String[] { stringManager.GetString("IDS_Retry", false) + MessageBox.MnemonicR,
                                            stringManager.GetString("IDS_Cancel", false) + MessageBox.MnemonicN,
                };
            }

            return null;
        }

        /// <summary>
        /// Maps the style to a skin-dictionary key and wraps that BitmapImage in an Image; the
        /// private Show then uses the Image's Source as IconImage, and None yields null, which
        /// leaves IconImage unset.
        /// </summary>
        private static Image GetIcon(Engine engine, IconStyle style)
        {
            if (style == IconStyle.None)
                return null;

            String skinKey = null;

            if (style == IconStyle.Information)
                skinKey = "_MessageBox.Infomation";
            else if (style == IconStyle.Error)
                skinKey = "_MessageBox.Stop";
            else if (style == IconStyle.Warning)
                skinKey = "_MessageBox.Warning";
            else if (style == IconStyle.Question)
                skinKey = "_MessageBox.Question";

            return new Image(engine, engine.SkinManager.Dic[skinKey] as BitmapImage);
        }
    }
}
