/*
 * Turns an add-on actor's Run call into the OnRun event. Handlers receive an ItemEventArgs that
 * starts at false, whatever they leave in EventData becomes Run's result, and Run returns false
 * when nothing is subscribed.
 */
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.UI.Addin
{
    sealed class UxXmlCommandActor : ITalretecAddonActor
    {
        public event ItemEventHandler<bool> OnRun;

        public void Dispose()
        {

        }

        public bool Run(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddonBase addinMain)
        {
            if (OnRun != null)
            {
                var eargs = new ItemEventArgs<bool>(false);
                OnRun(sender, eargs);
                return eargs.EventData;
            }
            else
            {
                return false;
            }
        }
    }
}
