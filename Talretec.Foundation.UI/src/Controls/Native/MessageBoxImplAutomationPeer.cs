/*
 * Exposes a message box to UI Automation as a Window. Its name gathers the box's visible text, and
 * its children are peers for the message, the button panel, the close button and the don't-again
 * panel. Both are rebuilt from the owner's parts on every query, so they reflect the message box's
 * current state.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Text;
    using Talretec.Controls.Views;

    public class MessageBoxImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public MessageBoxImplAutomationPeer(MessageBoxImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "MessageBoxImpl";
        }

        /// <summary>
        /// Builds the name in order. The title and the message each come first, followed by a
        /// newline when they are non-empty. Next comes each DialogButton's caption and mnemonic
        /// plus a space, with a newline after the loop. Last is the check box caption and mnemonic,
        /// only when IsShowDontAgain is set. Example: title "Save", message "Save changes?" and
        /// buttons with caption "Yes", mnemonic "Y" and caption "No", mnemonic "N" give "Save",
        /// "Save changes?" and "YesY NoN " on three lines.
        /// </summary>
        protected override string GetNameCore()
        {
            StringBuilder result = new StringBuilder();

            if (string.IsNullOrEmpty((Owner as MessageBoxImpl).Title) == false)
            {
                result.AppendFormat("{0}", (Owner as MessageBoxImpl).Title);
                result.AppendFormat("{0}", System.Environment.NewLine);
            }

            if (string.IsNullOrEmpty((Owner as MessageBoxImpl).Message) == false)
            {
                result.AppendFormat("{0}", (Owner as MessageBoxImpl).Message);
                result.AppendFormat("{0}", System.Environment.NewLine);
            }

            MessageBoxImpl messageBox = Owner as MessageBoxImpl;

            if (messageBox != null)
            {
                if (messageBox.partButtonPanel != null && messageBox.partButtonPanel.Children != null)
                {
                    // Each child is cast to Widget by the loop, so the panel must contain only
                    // widgets. Widgets that are not DialogButtons add nothing.
                    foreach (Widgets.Widget w in messageBox.partButtonPanel.Children)
                    {
                        Widgets.DialogButton btn = w as Widgets.DialogButton;
                        if (btn != null)
                        {
                            result.AppendFormat("{0}{1} ", btn.Caption, btn.Mnemonic);
                        }
                    }

                    result.AppendFormat("{0}", System.Environment.NewLine);
                }

                if (messageBox.partCheck != null && messageBox.IsShowDontAgain)
                {
                    result.AppendFormat("{0}{1}", messageBox.partCheck.Caption, messageBox.partCheck.Mnemonic);
                }
            }

            return result.ToString();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Window;
        }

        /// <summary>
        /// Returns null instead of an empty list when no part produced a peer, and also when the
        /// owner is not a MessageBoxImpl.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            MessageBoxImpl messageBox = Owner as MessageBoxImpl;
            if (messageBox == null)
            {
                return null;
            }
            List<AutomationPeer> list = new List<AutomationPeer>();

            if (messageBox.partMessage != null)
            {
                TextBlock tb = messageBox.partMessage as TextBlock;
                if (tb != null)
                {
                    // The message gets this namespace's TextBlockAutomationPeer, so its name is
                    // the block's text. The other parts get whatever peer the element itself
                    // provides.
                    AutomationPeer peer = new TextBlockAutomationPeer(tb);
                    if (peer != null)
                    {
                        list.Add(peer);
                    }
                }
            }
            if (messageBox.partButtonPanel != null)
            {
                UIElement element = messageBox.partButtonPanel.GetNativeImpl();
                if (element != null)
                {
                    this.AddUIElementPeer(list, element);
                }
            }
            if (messageBox.partClose != null)
            {
                UIElement element = messageBox.partClose;
                if (element != null)
                {
                    this.AddUIElementPeer(list, element);
                }
            }
            if (messageBox.partDontAgainPanel != null)
            {
                UIElement element = messageBox.partDontAgainPanel.GetNativeImpl();
                if (element != null)
                {
                    this.AddUIElementPeer(list, element);
                }
            }

            return (0 < list.Count) ? list : null;
        }

        /// <summary>
        /// CreatePeerForElement returns the element's peer, creating it if needed. Elements that
        /// provide no peer are left out of the list.
        /// </summary>
        private void AddUIElementPeer(List<AutomationPeer> list, UIElement element)
        {
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(element);
            if (peer != null)
            {
                list.Add(peer);
            }
        }
    }
}
