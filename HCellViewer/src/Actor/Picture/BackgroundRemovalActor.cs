/*
 * Actors for the picture background-removal mode. Only BackgroundRemovalActor adds logic: when the
 * image must be resized it asks the user first, and it runs the base parameter action only on OK.
 * The mark, view and close actors have empty bodies and work entirely through HclParamActor. The
 * two color actors configure a property key, and the thickness actor turns an edited number into a
 * float parameter.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Hcl.Actor.Picture
{
    /// <summary>
    /// Checks through the current frame's UI helper whether the image must be resized before
    /// background removal can start.
    /// </summary>
    internal class BackgroundRemovalActor : HclParamActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // When a resize is needed, any answer other than OK cancels the command before the
            // base action runs; without a resize the action runs without asking.
            if (uiHelper.IsBackgroundRemovalNeedToResizeImage())
            {
                if (Talretec.Controls.MessageBox.Show(HclApp.ControlEngine, HclApp.ControlEngine.StringManager.GetString("IDS_BackgroundRemovalQuestionResizeImage"), HclApp.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.OkCancel, Talretec.Controls.MessageBox.IconStyle.Question) != Talretec.Controls.MessageBox.Result.Ok)
                {
                    return false;
                }
            }

            return base.OnExecute(set);
        }
    }

    /// <summary>
    /// Empty body: this actor and the mark, view and close actors that follow take all their
    /// behavior from HclParamActor.
    /// </summary>
    internal class BackgroundRemovalMarkAreasToKeepActor : HclParamActor
    {
    }

    internal class BackgroundRemovalMarkAreasToRemoveActor : HclParamActor
    {
    }

    internal class BackgroundRemovalDeleteMarkActor : HclParamActor
    {
    }

    internal class BackgroundRemovalMarkViewActor : HclParamActor
    {
    }

    internal class BackgroundRemovalSourceViewActor : HclParamActor
    {
    }

    internal class BackgroundRemovalEditViewActor : HclParamActor
    {
    }

    internal class BackgroundRemovalResultViewActor : HclParamActor
    {
    }

    internal class BackgroundRemovalCloseAndDiscardChangesActor : HclParamActor
    {
    }

    internal class BackgroundRemovalCloseAndKeepChangesActor : HclParamActor
    {
    }

    /// <summary>
    /// Both mark color actors pass the same property key to ColorPickerActor and differ only in
    /// class.
    /// </summary>
    internal class BackgroundRemovalMarkForegroundColorActor : ColorPickerActor
    {
        public BackgroundRemovalMarkForegroundColorActor() :
            base(HclAppProperty.Key.REMOVE_BACKGROUND_PRE)
        {
        }
    }

    internal class BackgroundRemovalMarkBackgroundColorActor : ColorPickerActor
    {
        public BackgroundRemovalMarkBackgroundColorActor() :
            base(HclAppProperty.Key.REMOVE_BACKGROUND_PRE)
        {
        }
    }

    internal class BackgroundRemovalMarkThicknessActor : HclNumberEditableActor
    {
        /// <summary>
        /// The double from the number editor is narrowed to float, so 2.5 stays 2.5 while 0.1 is
        /// stored as the nearest float.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new(SetId);
            set.SetFloat(28672, 10, (float)value);
            return set;
        }
    }
}
