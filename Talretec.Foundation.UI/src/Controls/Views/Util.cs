using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 뷰와 native 요소 트리를 따라가며 찾는 도우미
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 시각적(없으면 논리적) 부모를 따라 올라가며 T인 첫 요소를 찾는다. 자기 자신은 보지 않는다.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : class
        {
            DependencyObject current = GetParentObject(child);
            while (current != null)
            {
                if (current is T)
                    return current as T;
                current = GetParentObject(current);
            }
            return null;
        }

        /// <summary>
        /// 논리적 부모만 따라 올라가며 T인 첫 요소를 찾는다.
        /// </summary>
        public static T FindLogicalParent<T>(DependencyObject child) where T : class
        {
            DependencyObject current = child == null ? null : LogicalTreeHelper.GetParent(child);
            while (current != null)
            {
                if (current is T)
                    return current as T;
                current = LogicalTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// 시각적 자식들을 너비 우선으로 훑어 T인 첫 요소를 찾는다. 자기 자신은 보지 않는다.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : class
        {
            return FindChildByType<T>(parent) as T;
        }

        /// <summary>
        /// FindChild와 같되 결과를 object로 돌려준다.
        /// </summary>
        public static object FindChildByType<T>(DependencyObject parent) where T : class
        {
            if (parent == null)
                return null;

            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(parent);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                int count = (current is Visual || current is System.Windows.Media.Media3D.Visual3D) ? VisualTreeHelper.GetChildrenCount(current) : 0;
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T)
                        return child;
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        /// <summary>
        /// 뷰의 Parent를 따라 올라가며 T인 첫 뷰를 찾는다.
        /// </summary>
        public static T FindAncestor<T>(ITalretecView view) where T : class
        {
            ITalretecView current = view == null ? null : view.Parent;
            while (current != null)
            {
                if (current is T)
                    return current as T;
                current = current.Parent;
            }
            return null;
        }

        /// <summary>
        /// 위젯이 가진 Caption 값. Caption이 없는 위젯은 null.
        /// </summary>
        public static string GetCaption(Widget widget)
        {
            if (widget == null)
                return null;
            PropertyInfo property = widget.GetType().GetProperty("Caption", typeof(string));
            if (property == null || !property.CanRead)
                return null;
            return property.GetValue(widget, null) as string;
        }

        /// <summary>
        /// 위젯들의 native 요소에 입력 검증 오류가 있는지 확인한다. recursive이면 하위 패널도 본다.
        /// 오류가 하나라도 있으면 그 요소에 포커스를 주고 false.
        /// </summary>
        public static bool CheckValidateValue(IEnumerable<Widget> children, bool recursive)
        {
            if (children == null)
                return true;

            foreach (Widget widget in children)
            {
                if (widget == null)
                    continue;

                FrameworkElement impl = widget.GetNativeImpl();
                if (impl != null && Validation.GetHasError(impl))
                {
                    impl.Focus();
                    return false;
                }

                if (recursive && widget is IWidgetCollection)
                {
                    if (!CheckValidateValue((widget as IWidgetCollection).Children, true))
                        return false;
                }
            }
            return true;
        }

        private static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
                return null;
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(child);
                if (parent != null)
                    return parent;
            }
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
