namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    /// <summary>
    /// Exposes this control and it children to UI Automation
    /// </summary>
    public class MenuBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the Talretec.Controls.Native.MenuBarImplAutomationPeer class.
        /// </summary>
        /// <param name="owner"></param>
        public MenuBarImplAutomationPeer(FrameworkElement owner)
            : base(owner)
        {

        }
        /// <summary>
        /// Gets the class name of this instance that is providing data to UI Automation
        /// </summary>
        /// <returns>The class name</returns>
        protected override string GetClassNameCore()
        {
            return "MenuBarImpl";
        }
        /// <summary>
        /// Gets the text label of the MenuBarImpl
        /// </summary>
        /// <returns>Hardcoded string "MenuBar"</returns>
        protected override string GetNameCore()
        {
            return "MenuBar";
        }
        /// <summary>
        /// Gets the control type of the MenuBarImpl
        /// </summary>
        /// <returns>The control type</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }
        /// <summary>
        /// Gets all children.
        /// </summary>
        /// <returns>All children in a List</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Peers are built only for a MenuBarImpl owner. For any other owner no children are
            // reported.
            MenuBarImpl menuBarImpl = Owner as MenuBarImpl;
            if (menuBarImpl == null)
                return null;

            List<AutomationPeer> list = new List<AutomationPeer>();

            if (menuBarImpl.Items != null)
            {
                AutomationPeer peer;
                // Only MenuItemBaseImpl entries get peers. Any other object in Items is left out
                // of the automation tree.
                foreach (Object item in menuBarImpl.Items)
                {
                    if (item is MenuItemBaseImpl)
                    {
                        peer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
                        if (peer != null)
                        {
                            list.Add(peer);
                        }
                    }
                }
            }


            UIElement PartQuickSearchSite = menuBarImpl.PartQuickSearchSite;
            if (PartQuickSearchSite != null)
            {
                AutomationPeer SearchComboImplAutomationPeer = UIElementAutomationPeer.CreatePeerForElement(PartQuickSearchSite);
                if (SearchComboImplAutomationPeer != null)
                {
                    list.Add(SearchComboImplAutomationPeer);
                }
            }

            // Child order is: the scroll panel's first child, then the menu items, then the quick
            // search box, then the scroll panel's last child.
            if (menuBarImpl.PanelScroll != null && menuBarImpl.PanelScroll != null)
            {
                AutomationPeer ScrollPeer = UIElementAutomationPeer.CreatePeerForElement(menuBarImpl.PanelScroll);
                if (ScrollPeer != null)
                {
                    List<AutomationPeer> scrollChildren = ScrollPeer.GetChildren();
                    // The scroll panel's children are merged only when it reports exactly two.
                    // They are taken as the leading and trailing scroll controls and placed around
                    // the menu items.
                    if (scrollChildren != null && scrollChildren.Count == 2)
                    {
                        list.Insert(0, scrollChildren[0]);
                        list.Add(scrollChildren[scrollChildren.Count - 1]);
                    }
                }
            }

            // An empty child list is returned as null, so the peer then reports no children.
            if (0 < list.Count)
            {
                return list;
            }
            else
            {
                return null;
            }
        }
    }
}
