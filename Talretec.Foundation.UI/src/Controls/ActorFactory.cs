using System;
using System.Collections.Generic;
using System.Reflection;

namespace Talretec.Controls
{
    /// <summary>
    /// Creates an actor by its class name ("BoldActor"). An app derives from it and passes its own
    /// assembly; the framework's own actors are found too.
    /// </summary>
    public class ActorFactory
    {
        private static readonly Dictionary<Assembly, Dictionary<string, Type>> actorTypes = new Dictionary<Assembly, Dictionary<string, Type>>();

        /// <summary>
        /// Looks the name up in the assembly of the derived factory, then in the framework.
        /// </summary>
        public virtual IActor Create(string actorName)
        {
            return Create(GetType().Assembly, actorName);
        }

        /// <summary>
        /// Returns null when no class of that name implements IActor.
        /// </summary>
        public IActor Create(Assembly assembly, string actorName)
        {
            if (string.IsNullOrEmpty(actorName))
                return null;

            Type type = FindType(assembly, actorName);
            if (type == null && assembly != typeof(ActorFactory).Assembly)
                type = FindType(typeof(ActorFactory).Assembly, actorName);

            if (type == null)
                return null;

            return (IActor)Activator.CreateInstance(type, true);
        }

        internal static Type FindType(Assembly assembly, string name)
        {
            return FindType(actorTypes, typeof(IActor), assembly, name);
        }

        internal static Type FindType(Dictionary<Assembly, Dictionary<string, Type>> cache, Type baseType, Assembly assembly, string name)
        {
            Dictionary<string, Type> types;
            lock (cache)
            {
                if (!cache.TryGetValue(assembly, out types))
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
                        if (t == null || t.IsAbstract || t.IsInterface)
                            continue;
                        bool fits;
                        try
                        {
                            // A type whose base or fields cannot be loaded here is no candidate.
                            fits = baseType.IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                        }
                        catch (TypeLoadException)
                        {
                            fits = false;
                        }
                        if (!fits)
                            continue;
                        // The first class of a name wins when two namespaces hold the same name.
                        if (!types.ContainsKey(t.Name))
                            types.Add(t.Name, t);
                    }
                    cache.Add(assembly, types);
                }
            }

            Type found;
            types.TryGetValue(name, out found);
            return found;
        }
    }
}
