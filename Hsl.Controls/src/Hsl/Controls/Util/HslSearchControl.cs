/*
 * Walks the WPF visual tree to find an element, either upward through parents by exact runtime
 * type, or downward depth-first by exact type or by Name. Type checks use exact equality, so a
 * subclass of the requested type never matches. The downward searches call ApplyTemplate on each
 * FrameworkElement before counting its children, so parts created by a not-yet-applied template
 * still take part in the walk.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Hsl.Controls.Util
{
    public sealed class HslSearchControl
    {
        // 获得指定类型的父级控件
        // isSelf  是否包括自己
        public static Visual GetParent(Visual element, Type type, bool isSelf = true)
        {
            if (element == null)
            {
                return null;
            }

            // Exact GetType comparison, so asking for typeof(Control) does not return a Button.
            if (isSelf && element.GetType() == type)
            {
                return element;
            }

            // A parent that is not a Visual becomes null here, which ends the climb with a null
            // result.
            Visual parent = VisualTreeHelper.GetParent(element) as Visual;
            if (parent != null)
            {
                if (parent.GetType() == type)
                {
                    return parent;
                }

                // The recursive call uses the default isSelf of true, so it re-tests parent, which
                // is already known not to match, and then climbs to the grandparent.
                return GetParent(parent, type);
            }

            return null;
        }

        public static Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
            {
                return null;
            }

            if (element.GetType() == type)
            {
                return element;
            }

            FrameworkElement frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
            {
                // Expands the control template so its generated children are counted below;
                // without this, a control that has not been laid out can report zero children.
                frameworkElement.ApplyTemplate();
            }

            Visual foundElement = null;
            int children = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < children; i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                // Children that are not Visual arrive as null and return null at once, so they are
                // skipped.
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                {
                    break;
                }
            }

            return foundElement;
        }

        public static Visual GetDescendantByName(FrameworkElement element, string name)
        {
            if (element == null)
            {
                return null;
            }

            // Pre-order search: the element itself is tested before its template is applied or its
            // children are visited.
            if (element.Name == name)
            {
                return element;
            }

            element.ApplyTemplate();

            Visual foundElement = null;
            int children = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < children; i++)
            {
                // A child that is not a FrameworkElement becomes null, so it and its whole subtree
                // are skipped.
                FrameworkElement child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                foundElement = GetDescendantByName(child, name);
                if (foundElement != null)
                {
                    break;
                }
            }

            return foundElement;
        }
    }
}
