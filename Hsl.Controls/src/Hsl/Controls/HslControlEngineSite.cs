/*
 * Holds a single process-wide instance, created on first access to Instance, whose settable Engine
 * property lets controls share one engine reference. The constructor is private, so Instance is
 * the only way to get it.
 */
using Talretec.Controls;
using System.Windows;

namespace Hsl.Controls
{
    public class HslControlEngineSite
    {
        private static HslControlEngineSite s_Instance;

        public Engine Engine { set; get; }

        public static HslControlEngineSite Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HslControlEngineSite();
                }
                return s_Instance;
            }
        }

        private HslControlEngineSite()
        {

        }
    }
}
