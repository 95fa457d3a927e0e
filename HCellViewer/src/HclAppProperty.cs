using System.Collections.Generic;

namespace Hcl
{
    /// <summary>
    /// The app's property store: values the toolbars and actors set by property id (the last
    /// colours and brushes picked, the last function, launcher and view settings) and read back
    /// when a command runs or a widget is updated. A property never set reads as absent.
    /// </summary>
    public class HclAppProperty
    {
        /// <summary>
        /// Named properties; their ids lie above the numeric ids the engine defines.
        /// </summary>
        public enum Key : uint
        {
            NONE = 0,
            BRUSH_COLOR = 1000,
            BRUSH_COLOR_TEXT,
            FillColor,
            OUTLINE_COLOR,
            PEN_COLOR_TEXT,
            PICTURE_PRE,
            REMOVE_BACKGROUND_PRE,
            TextFillColor,
            /// <summary>False once the launcher's first start has been shown (the launcher then opens on its contents download page).</summary>
            FIRSTEXEC_CELLS,
        }

        private readonly Dictionary<uint, object> properties = new Dictionary<uint, object>();

        /// <summary>
        /// Stores the value; null removes the property. A number is also given to the engine's
        /// store, which the engine's actions and the cell border updaters read.
        /// </summary>
        public void SetProperty(uint id, object value)
        {
            if (value == null)
            {
                properties.Remove(id);
                return;
            }
            properties[id] = value;
            if (value is int || value is uint)
            {
                HclAppModule.HclEngineProxy.GetInstance().GetAppProperty().SetProperty(id, unchecked((int)System.Convert.ToInt64(value)));
            }
        }

        public void SetProperty(Key key, object value)
        {
            SetProperty((uint)key, value);
        }

        /// <summary>
        /// The stored value; null when the property was never set.
        /// </summary>
        public object GetProperty(uint id)
        {
            object value;
            return properties.TryGetValue(id, out value) ? value : null;
        }

        public object GetProperty(Key key)
        {
            return GetProperty((uint)key);
        }

        /// <summary>
        /// Reads the property into value when it is set and of value's type (numbers convert
        /// between integer types); otherwise value is left as it was and false is returned.
        /// </summary>
        public bool GetProperty<T>(uint id, ref T value)
        {
            object stored = GetProperty(id);
            if (stored == null)
            {
                return false;
            }
            if (stored is T)
            {
                value = (T)stored;
                return true;
            }
            if (stored is System.IConvertible && typeof(System.IConvertible).IsAssignableFrom(typeof(T)) && !(stored is string))
            {
                value = (T)System.Convert.ChangeType(stored, typeof(T));
                return true;
            }
            return false;
        }

        public bool GetProperty<T>(Key key, ref T value)
        {
            return GetProperty((uint)key, ref value);
        }

        /// <summary>
        /// The property as a number; 0 and false when it is not set.
        /// </summary>
        public bool GetProperty(uint id, out int value)
        {
            value = 0;
            return GetProperty<int>(id, ref value);
        }
    }
}
