/*
 * A button whose mouse-down runs one of three engine actors, chosen by its integer Type; its
 * Dispose only sets a flag.
 */
using System;

using System.Windows.Controls;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    public class HslSmartTagButton : Button, IDisposable
    {
        /// <summary>
        /// 0, 1 and 2 select the original, current-theme and text-only actors. Any other value
        /// makes a press do nothing beyond the base handling.
        /// </summary>
        public int Type
        {
            set;
            get;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            string actor = string.Empty;
            switch (this.Type)
            {
                case 0:
                    actor = "SmartTagOriginal";
                    break;
                case 1:
                    actor = "SmarttagCurrentTheme";
                    break;
                case 2:
                    actor = "SmarttagTextOnly";
                    break;
                // Unknown Type values return before the engine is touched.
                default:
                    return;
            }
            // Runs the chosen actor name on the engine held by HslControlEngineSite.Instance, with
            // null as the second argument.
            Hsl.Controls.HslControlEngineSite.Instance.Engine.ActorManager.Run(actor, null);
        }
    }
}
