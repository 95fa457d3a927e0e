/*
 * Controls a translation account button and several related widgets. The outer updater shows the
 * button only when IsPayment is true and the TFOffice option is off. On each update it switches
 * the button between a login mode, which runs the button's own command, and an account mode, which
 * shows the user id and builds a drop-down once. The nested updaters that contain code set rules
 * for other widgets: a user id display, the remaining charged amount, an additional-payment
 * widget, a login widget, and an expert item with its separator. Most of them skip their work or
 * collapse their widget under TFOffice. The network and login checks on the translate manager
 * decide whether the login widget or the account widgets are shown.
 */
using TranslateUtil = HCell.Actor.TranslateUtil;
using HclAppModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BrineVo;
using System;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Hcl.Updater.Translate
{
    internal class TranslateUserAccountUpdater : HclUpdater
    {
        /// <summary>
        /// Holds the button's original command, captured the first time OnUpdate sees the button.
        /// Account mode sets CommandRef to null, so login mode needs this saved value to restore
        /// it.
        /// </summary>
        private Command commandRef;

        // User Info
        private class TranslateUserInfoUpdater : HclUpdater
        {
            /// <summary>
            /// Puts the logged-in user id on the button, disables the button and sets a fixed text
            /// colour. The session is refreshed first so the login check is current. When the user
            /// is logged out, the TFOffice option is on, or the widget is not a button, the widget
            /// is left unchanged.
            /// </summary>
            protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
            {
                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    return;
                }

                TalretecTranslatorSessionUIProxy proxy = new TalretecTranslatorSessionUIProxy();
                if (proxy == null)
                    return;

                proxy.UpdateSession();

                string userId;
                if (proxy.IsLogined())
                {
                    userId = proxy.GetLoginUserId();
                }
                else
                {
                    return;
                }

                Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
                if (button == null)
                    return;

                button.IsEnabled = false;
                button.Caption = userId;
                button.SetTextColor(System.Windows.Media.Color.FromArgb(183, 51, 51, 51));
            }
        }

        // Paid Remain
        private class TranslateWSPaidRemainUpdater : HclTranslateUpdater
        {
            /// <summary>
            /// Shows the remaining-amount widget only when TFOffice is off, IsPayment is true, the
            /// network check passes and the manager reports a login. Each failed check collapses
            /// the widget. A missing frame or manager returns early and leaves the visibility as it
            /// was.
            /// </summary>
            protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
            {
                base.OnVisible(widget);

                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                if (!TranslateUtil.IsPayment())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return;

                TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
                if (translateManager == null)
                    return;

                if (!translateManager.CheckTranslateNetworkState())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                if (!translateManager.GetLogin())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }

            /// <summary>
            /// Writes the remaining charged amount into the label using the
            /// IDS_TranslateChargedRemainFormat string. While the state is InProgress or Loading,
            /// the label keeps its previous text. Under TFOffice, when IsPayment is false, or when
            /// the widget is not a label, nothing changes.
            /// </summary>
            protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
            {
                if (widget.Engine.Framework.IsOption("TFOffice"))
                    return;

                if (!TranslateUtil.IsPayment())
                    return;

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return;

                TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
                if (translateManager == null)
                    return;

                int translateState = translateManager.GetTranslateState();
                int remainAmount = translateManager.GetTranslateRemainChargedAmount();
                if (translateState == (int)TranslateManager.TranslateState.InProgress ||
                    translateState == (int)TranslateManager.TranslateState.Loading)
                {
                    return;
                }

                string statusbarString = HclApp.StringManager.GetFormatString(
                "IDS_TranslateChargedRemainFormat", Talretec.Controls.ContainerType.None);
                Talretec.Controls.Widgets.Label label = widget as Talretec.Controls.Widgets.Label;
                if (label == null)
                    return;

                label.Caption = string.Format(statusbarString, remainAmount);
            }
        }

        // Additional Payment
        private class TranslateWSAdditionalPaymentUpdater : HclTranslateUpdater
        {
            /// <summary>
            /// Applies the same visibility rule as the remaining-amount widget. This updater
            /// overrides only OnVisible.
            /// </summary>
            protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
            {
                base.OnVisible(widget);

                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                if (!TranslateUtil.IsPayment())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return;

                TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
                if (translateManager == null)
                    return;

                if (!translateManager.CheckTranslateNetworkState())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                if (!translateManager.GetLogin())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }

        // Translation Log In
        private class TranslateLogInUpdater : HclUpdater
        {
            /// <summary>
            /// Works as the inverse of the account widgets. When IsPayment is true, the widget is
            /// shown if the network check fails or no login is reported, and collapsed once both
            /// pass. It always collapses under TFOffice or when IsPayment is false, while a missing
            /// frame or manager leaves it unchanged.
            /// </summary>
            protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
            {
                base.OnVisible(widget);

                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                if (!TranslateUtil.IsPayment())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return;

                TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
                if (translateManager == null)
                    return;

                if (translateManager.CheckTranslateNetworkState() && translateManager.GetLogin())
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    return;
                }

                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }

        // Translation Account Management
        private class TranslateAccountManagementUpdater : HclUpdater
        {
        }

        // Refresh
        private class TranslateRefreshUpdater : HclUpdater
        {
        }

        // Translation Expert
        private class TranslateExpertUpdater : HclUpdater
        {
            /// <summary>
            /// Shows this item, and the IDC_TranslateExpertSeparator found under its parent menu,
            /// only when the Enterprise payment flag is set; otherwise both collapse. If the parent
            /// is not a menu item or the separator is not found, both keep their current
            /// visibility. This updater makes no TFOffice check.
            /// </summary>
            protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
            {
                base.OnVisible(widget);
                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                    return;

                Talretec.Controls.Widgets.MenuItemBase menu = widget.Parent as Talretec.Controls.Widgets.MenuItemBase;
                if (menu == null)
                    return;

                Talretec.Controls.Widgets.Widget separatorWidget = menu.Find("IDC_TranslateExpertSeparator", true) as Talretec.Controls.Widgets.Widget;
                if (separatorWidget != null)
                {
                    if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)TranslateManager.PaymentFlag.Enterprise))
                    {
                        widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                        separatorWidget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                    }
                    else
                    {
                        widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                        separatorWidget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    }
                }

            }

        }

        // Logout
        private class TranslateLogOutUpdater : HclUpdater
        {
        }

        /// <summary>
        /// Shows the button only when IsPayment is true and TFOffice is off. It makes no network or
        /// login check, because OnUpdate handles those by switching the button's mode.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            base.OnVisible(widget);

            widget.Visibility = TranslateUtil.IsPayment() && !widget.Engine.Framework.IsOption("TFOffice") ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Switches the button between account mode and login mode on each update, and always sets
        /// the caption and the tooltip to the same text. Nothing changes under TFOffice, without a
        /// frame or manager, or when the widget is not a button.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                return;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
            if (translateManager == null)
                return;

            TalretecTranslatorSessionUIProxy proxy = new TalretecTranslatorSessionUIProxy();
            if (proxy == null)
                return;

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button != null)
            {
                string caption = string.Empty;

                // The command is captured before account mode can set CommandRef to null, so the
                // saved value is the button's own command rather than null.
                if (commandRef == null)
                {
                    commandRef = button.CommandRef;
                }

                // In account mode the caption becomes the user id, the button's command is removed
                // and the button switches to the text style.
                if (translateManager.CheckTranslateNetworkState() && translateManager.GetLogin())
                {
                    caption = proxy.GetLoginUserId();
                    button.CommandRef = null;
                    button.ButtonStyle = Talretec.Controls.Native.ButtonStyle.Text;
                    // The drop-down is built only when the button has no children, so it is built
                    // once per login, and the Enterprise flag is read only at that moment. A later
                    // change to the flag appears only after login mode clears the children. The
                    // items are user info, account management, an optional expert item with its
                    // separator, refresh and logout, with separators between groups.
                    if (button.Children.Count < 1)
                    {
                        button.Add("TranslateUserInfo", "TranslateUserInfo");
                        button.Add(HclApp.StringManager.GetString("IDS_TranslateAccountManagement"), "TranslateAccountManagement", null, "A");
                        button.Add(Talretec.Controls.Widgets.Separator.Create(HclApp.ControlEngine, false), "");
                        if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)TranslateManager.PaymentFlag.Enterprise))
                        {
                            button.Add(HclApp.StringManager.GetString("IDS_TranslateExpert"), "TranslateExpert", null, "E");
                            button.Add(Talretec.Controls.Widgets.Separator.Create(HclApp.ControlEngine, false), "");
                        }
                        button.Add(HclApp.StringManager.GetString("IDS_TranslateRefresh"), "TranslateRefresh", null, "R");
                        button.Add(Talretec.Controls.Widgets.Separator.Create(HclApp.ControlEngine, false), "");
                        button.Add(HclApp.StringManager.GetString("IDS_Logout"), "TranslateLogOut", null, "L");
                    }
                }
                else
                {
                    // In login mode the drop-down is cleared and the saved command is put back,
                    // but only when CommandRef is currently null.
                    caption = HclApp.StringManager.GetString("IDS_Login");
                    button.ButtonStyle = Talretec.Controls.Native.ButtonStyle.Normal;
                    button.Clear();

                    if (button.CommandRef == null)
                    {
                        button.CommandRef = commandRef;
                    }
                }

                button.Caption = caption;
                button.ToolTip = caption;
            }
        }
    }
}
