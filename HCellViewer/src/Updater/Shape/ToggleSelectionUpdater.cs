/*
 * Reflects the shape selection mode on toolbar buttons, menu items and check states. The static
 * GetSelectionMode reads the mode from the current frame's UI helper and falls back to
 * NoSelectContains, and all three updaters use it. ToggleSelectionUpdater picks a contains or
 * intersect icon and is checked when either selecting mode is active, while the other two are
 * checked only for their exact mode.
 */
using System;
using System.Linq;
using Talretec.Controls;
using Talretec.Controls.Widgets;

using HclAppModule;

namespace Hcl.Updater.Shape
{
    class ToggleSelectionUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// The values are compared against the raw integer from the UI helper, so their order 0..3
        /// must match what the helper returns.
        /// </summary>
        public enum SelectStyle
        {
            NoSelectContains = 0,
            NoSelectIntersect,
            Contains,
            Intersect
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            // The icon size follows where the button sits: a Box container gets the large images
            // and anything else gets the small ones.
            Image image;
            Button btn = widget as Button;
            if (btn != null)
            {
                if (btn.ContainerType == ContainerType.Box) // 툴바에 있을때
                {
                    // Each test calls GetSelectionMode twice, re-reading the frame each time.
                    // Modes 0 and 2 give the contains icon, and modes 1 and 3 give the intersect
                    // icon.
                    if (GetSelectionMode() == (int)SelectStyle.NoSelectContains || GetSelectionMode() == (int)SelectStyle.Contains)
                    {
                        image = HclApp.ImageManager.GetImage("lg_containsselection.png");
                    }
                    else
                    {
                        image = HclApp.ImageManager.GetImage("lg_intersectselection.png");
                    }
                }
                else // 메뉴에 있을때
                {
                    if (GetSelectionMode() == (int)SelectStyle.NoSelectContains || GetSelectionMode() == (int)SelectStyle.Contains)
                    {
                        image = HclApp.ImageManager.GetImage("sm_containsselection.png");
                    }
                    else
                    {
                        image = HclApp.ImageManager.GetImage("sm_intersectselection.png");
                    }
                }

                btn.Image = image;
            }
            else
            {
                // Non-button widgets always get the small icon, and only a MenuItemBase receives
                // it; any other widget type is left unchanged.
                if (GetSelectionMode() == (int)SelectStyle.NoSelectContains || GetSelectionMode() == (int)SelectStyle.Contains)
                {
                    image = HclApp.ImageManager.GetImage("sm_containsselection.png");
                }
                else
                {
                    image = HclApp.ImageManager.GetImage("sm_intersectselection.png");
                }

                MenuItemBase menuitem = widget as MenuItemBase;
                if (menuitem != null)
                {
                    menuitem.Image = image;
                }
            }
        }


        protected override bool OnIsChecked()
        {
            // Example: mode 2 or 3 returns true, while mode 0 or 1, including the fallback when no
            // frame exists, returns false.
            int selectMode = ToggleSelectionUpdater.GetSelectionMode();
            if ( selectMode == (int)SelectStyle.Contains || selectMode == (int)SelectStyle.Intersect)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Public and static so that ContainsSelectionUpdater and IntersectSelectionUpdater share
        /// the same lookup and fallback.
        /// </summary>
        public static int GetSelectionMode()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return (int)SelectStyle.NoSelectContains;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return (int)SelectStyle.NoSelectContains;
            }

            return uiHelper.GetSelectionMode();
        }
    }

    class ContainsSelectionUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return (ToggleSelectionUpdater.GetSelectionMode() == (int)ToggleSelectionUpdater.SelectStyle.Contains);
        }
    }

    class IntersectSelectionUpdater : HclCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return (ToggleSelectionUpdater.GetSelectionMode() == (int)ToggleSelectionUpdater.SelectStyle.Intersect);
        }
    }
}
