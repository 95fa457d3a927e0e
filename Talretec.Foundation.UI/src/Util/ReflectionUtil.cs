namespace Talretec.Util
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Creates objects and reads or writes public properties by name.
    /// </summary>
    public static class ReflectionUtil
    {
        /// <summary>
        /// New instance of the type with that full or simple name in the assembly; null when the
        /// assembly has no such type.
        /// </summary>
        public static object CreateInstance(Assembly assembly, string typeName)
        {
            if (assembly == null || string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            Type type = assembly.GetType(typeName, false);
            if (type == null)
            {
                foreach (Type candidate in assembly.GetTypes())
                {
                    if (candidate.Name == typeName)
                    {
                        type = candidate;
                        break;
                    }
                }
            }

            return type != null ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Value of a public instance property; null when the object has no such property.
        /// </summary>
        public static object GetProperty(object target, string propertyName)
        {
            PropertyInfo property = target != null ? target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance) : null;
            if (property == null || property.CanRead == false)
            {
                return null;
            }

            return property.GetValue(target, null);
        }

        /// <summary>
        /// Sets a public instance property; false when the object has no such writable property.
        /// </summary>
        public static bool SetProperty(object target, string propertyName, object value)
        {
            PropertyInfo property = target != null ? target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance) : null;
            if (property == null || property.CanWrite == false)
            {
                return false;
            }

            property.SetValue(target, value, null);
            return true;
        }
    }
}
