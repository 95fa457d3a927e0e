/*
 * Turns the overflow text object setting of the current document on or off from the state of a
 * checkable sender.
 */
using Hcl.Actor;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class TextOverflowActor : HclFrameActor
    {
        /// <summary>
        /// RunEventArgs 로 실행
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current.DocProxy;
            if (docProxy == null)
                return false;

            bool? isChecked = (args.Sender as ITalretecCheckable).IsChecked;
            // An indeterminate check state leaves the setting unchanged but still reports success.
            if (isChecked == null)
                return true;

            docProxy.SetOverflowTextObject((bool)isChecked == true);

            return true;
        }
    }
}
