using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The app settings the native app reads and writes by property id.
    /// </summary>
    public interface IHslAppPropertySiteCli
    {
        object GetProperty(int id);
        object GetProperty(int id, int inputValue);
        void SetProperty(int id, object data);
        void RegWriteValue();
    }
}
