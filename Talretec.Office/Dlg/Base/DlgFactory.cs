using System;
using System.Collections.Generic;
using System.Reflection;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Creates a parameter-set dialog from its class name (the DlgName of a command). The dialog
    /// class needs a constructor taking the Engine.
    /// </summary>
    public class DlgFactory
    {
        private static readonly Dictionary<Assembly, Dictionary<string, Type>> dlgTypes = new Dictionary<Assembly, Dictionary<string, Type>>();

        public DlgFactory(Engine engine)
        {
            Engine = engine;
        }

        protected Engine Engine { get; private set; }

        /// <summary>
        /// When set, only assemblies it compares equal (0) are searched. When null, the app's
        /// assemblies are searched first and the common dialogs of this assembly last, so an app
        /// can replace a common dialog with its own class of the same name.
        /// </summary>
        public IDlgAssemblyComparer Comparer { get; set; }

        /// <summary>
        /// Returns null when the name is empty or no dialog class of that name is loaded.
        /// </summary>
        public virtual ParameterSetDlg Create(string dlgName)
        {
            if (string.IsNullOrEmpty(dlgName))
            {
                return null;
            }
            Type type = FindType(dlgName);
            if (type == null)
            {
                return null;
            }
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Engine) }, null);
            if (ctor == null)
            {
                return null;
            }
            try
            {
                return (ParameterSetDlg)ctor.Invoke(new object[] { Engine });
            }
            catch (TargetInvocationException e)
            {
                // The dialog's own exception is what the caller needs to see.
                if (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                throw;
            }
        }

        private Type FindType(string dlgName)
        {
            Assembly own = typeof(DlgFactory).Assembly;
            Type type;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == own || assembly.IsDynamic || !IsSearched(assembly))
                {
                    continue;
                }
                type = FindType(assembly, dlgName);
                if (type != null)
                {
                    return type;
                }
            }
            if (!IsSearched(own))
            {
                return null;
            }
            return FindType(own, dlgName);
        }

        private bool IsSearched(Assembly assembly)
        {
            if (Comparer == null)
            {
                return true;
            }
            return Comparer.Compare(assembly.GetName().Name) == 0;
        }

        /// <summary>
        /// The dialog classes of an assembly are indexed once by simple name; the first class of a
        /// name wins when two namespaces hold the same name.
        /// </summary>
        private static Type FindType(Assembly assembly, string name)
        {
            Dictionary<string, Type> types;
            lock (dlgTypes)
            {
                if (!dlgTypes.TryGetValue(assembly, out types))
                {
                    types = new Dictionary<string, Type>();
                    Type[] all;
                    try
                    {
                        all = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        all = e.Types;
                    }
                    foreach (Type t in all)
                    {
                        if (t == null || t.IsAbstract || !typeof(ParameterSetDlg).IsAssignableFrom(t))
                        {
                            continue;
                        }
                        if (!types.ContainsKey(t.Name))
                        {
                            types.Add(t.Name, t);
                        }
                    }
                    dlgTypes.Add(assembly, types);
                }
            }
            Type type;
            types.TryGetValue(name, out type);
            return type;
        }
    }
}
