using System;
using System.Collections.Generic;
using System.Reflection;

namespace Talretec.Controls
{
    /// <summary>
    /// Creates an updater by its class name ("BoldUpdater"). An app derives from it and passes its
    /// own assembly; the framework's own updaters are found too.
    /// </summary>
    public class UpdaterFactory
    {
        private static readonly Dictionary<Assembly, Dictionary<string, Type>> updaterTypes = new Dictionary<Assembly, Dictionary<string, Type>>();

        public virtual IUpdater Create(string updaterName)
        {
            return Create(GetType().Assembly, updaterName);
        }

        /// <summary>
        /// Returns null when no class of that name implements IUpdater.
        /// </summary>
        public IUpdater Create(Assembly assembly, string updaterName)
        {
            if (string.IsNullOrEmpty(updaterName))
                return null;

            Type type = ActorFactory.FindType(updaterTypes, typeof(IUpdater), assembly, updaterName);
            if (type == null && assembly != typeof(UpdaterFactory).Assembly)
                type = ActorFactory.FindType(updaterTypes, typeof(IUpdater), typeof(UpdaterFactory).Assembly, updaterName);

            if (type == null)
                return null;

            return (IUpdater)Activator.CreateInstance(type, true);
        }
    }
}
