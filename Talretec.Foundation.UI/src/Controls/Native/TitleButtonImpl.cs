/*
 * A button for title and menu bars that never takes keyboard focus and gets its look from a
 * default style keyed to its own type. Dispose runs once and clears its bindings, tooltip and
 * content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 제목 표시줄과 메뉴 표시줄의 버튼(닫기, 접기 등)
    /// </summary>
    public class TitleButtonImpl : Button, IDisposable
    {
        static TitleButtonImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleButtonImpl), new FrameworkPropertyMetadata(typeof(TitleButtonImpl)));
        }

        public TitleButtonImpl()
        {
            // Because it is not focusable, clicking it leaves keyboard focus where it was.
            this.Focusable = false;
        }

        private bool disposed = false;

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            BindingOperations.ClearAllBindings(this);
            this.ToolTip = null;
            this.Content = null;
        }
    }
}
