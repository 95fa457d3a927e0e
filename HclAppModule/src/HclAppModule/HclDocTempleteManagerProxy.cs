/*
 * Holds a pointer to a native document template manager and implements IDisposable for it. Both
 * disposal paths only set the pointer to null without calling native code, so a second Dispose
 * finds it already null and does nothing.
 */
using BrineVo;
using TalretecOfficeUtil;
using System;

// Framework API
using System.Windows;
using Talretec.Shape;
using Talretec.Shape.UI;
using Talretec.Shape.Editor;
using Talretec.Shape.Table;
using Talretec.Shape.Chart;
using Talretec.Shape.Diagram;

namespace HclAppModule {
public partial class HclDocTempleteManagerProxy : IDisposable
{
    unsafe IHclDocTempleteManager * m_Native;

    // +++ +++ +++
    #region Dispose Pattern..

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            DisposeManaged();
        else
        {
            DisposeUnmanaged();
        }
    }

    /// <summary>
    /// Dropping the pointer releases nothing on the native side.
    /// </summary>
    private unsafe void DisposeManaged()
    {
        if (m_Native != null)
            m_Native = null;
    }

    private unsafe void DisposeUnmanaged()
    {
        if (m_Native != null)
            m_Native = null;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
    // --- --- ---
}
}
