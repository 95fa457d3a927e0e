using System;
using System.IO;
using System.Reflection;

namespace DrataBex.Host.Contract
{
    /// <summary>
    /// Loads the host library (DrataBex.HostLib.dll) from the application folder and creates its
    /// <see cref="IHostService"/>.
    /// </summary>
    public class LoadDll
    {
        private const string HostLibName = "DrataBex.HostLib.dll";

        private Type hostType;

        /// <summary>
        /// Loads the host library from <paramref name="dir"/>; false when it is missing or holds no host.
        /// </summary>
        public bool initialize(string dir)
        {
            if (hostType != null)
            {
                return true;
            }

            try
            {
                string path = Path.Combine(dir ?? AppDomain.CurrentDomain.BaseDirectory, HostLibName);
                if (File.Exists(path) == false)
                {
                    return false;
                }

                Assembly assembly = Assembly.LoadFrom(path);
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsClass && type.IsAbstract == false && typeof(IHostService).IsAssignableFrom(type))
                    {
                        hostType = type;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                hostType = null;
            }

            return hostType != null;
        }

        /// <summary>
        /// A new host service from the loaded library, or null before a successful initialize.
        /// </summary>
        public IHostService getInstance()
        {
            if (hostType == null)
            {
                return null;
            }

            return (IHostService)Activator.CreateInstance(hostType);
        }
    }
}
