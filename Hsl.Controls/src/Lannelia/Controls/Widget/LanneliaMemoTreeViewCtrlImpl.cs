/*
 * A TreeView with its own default style that picks up two template parts, PART_ScrollViewer as a
 * LanneliaAnimationScrollViewer and PART_RootPanel. The constructor creates placeholder instances
 * so both fields are non-null before any template is applied. OnApplyTemplate replaces each field
 * only when the template supplies a part of the right type. Dispose disposes whichever scroll
 * viewer the field holds at that moment.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lannelia.Controls.Widget
{
    public class LanneliaMemoTreeViewCtrlImpl :
        TreeView, IDisposable
   {
       private LanneliaAnimationScrollViewer m_ScrollViewer;
       private FrameworkElement m_RootPartPanel;

        static LanneliaMemoTreeViewCtrlImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaMemoTreeViewCtrlImpl),
                new FrameworkPropertyMetadata(typeof(LanneliaMemoTreeViewCtrlImpl)));
        }

        #region

        public LanneliaMemoTreeViewCtrlImpl()
        {
            m_ScrollViewer = new LanneliaAnimationScrollViewer();
            m_RootPartPanel = new FrameworkElement();
        }

        #endregion

       #region IDispose

       private bool disposed = false;

       public void Dispose()
       {
           Dispose(true);
       }

       /// <summary>
       /// Virtual so that a derived class can release its own resources and then call this base
       /// version.
       /// </summary>
       protected virtual void Dispose(bool disposing)
       {
           // Check to see if Dispose has already been called.
           if (disposed)
           {
               return;
           }

           if (disposing)
           {
               // Release any managed resources here.
               m_ScrollViewer.Dispose(); 
           }

           disposed = true;
       }

       #endregion

       public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as-cast yields null if the part is missing or has another type, in which case
            // the placeholder is kept.
            LanneliaAnimationScrollViewer scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
            if (scrollViewer != null)
            {
                m_ScrollViewer = scrollViewer;
            }

            FrameworkElement rootPanel = this.GetTemplateChild("PART_RootPanel") as FrameworkElement;
            if (rootPanel != null)
            {
                m_RootPartPanel = rootPanel;
            }

            RegisterEvent();
        }

        #region 事件

        private void RegisterEvent()
        {
        }

        private void UnregisterEvent()
        {
        }

        #endregion
    }
}
