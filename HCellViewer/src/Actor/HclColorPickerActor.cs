/*
 * Applies a picked color either by writing it into an application property or by turning it into a
 * parameter set, and then runs the command's action. HclColorPickerActor stores the chosen color
 * in a numbered property and runs the action with no parameters. It puts the previous value back
 * when the run fails or is only a preview. ColorButtonActor passes the color to the action as a
 * parameter set and, after a real successful run, saves a copy under a global key;
 * ColorPickerActor reuses that flow but reads the color from a ColorPicker. Successful non-preview
 * runs that execute the action add the color to the recent-color list.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using HclAppModule;
using BriraTor;
using HclAppProperty = Hcl.HclAppProperty;

namespace Hcl.Actor
{
    internal abstract class HclColorPickerActor : HclFrameActor
    {
        /// <summary>
        /// Property the color is written into; 0 makes OnRun fail before any action is created.
        /// </summary>
        private uint propertyId;
        /// <summary>
        /// Property value read just before each write, kept so the run can put it back; as a field
        /// it carries over from one run to the next.
        /// </summary>
        private uint colorOld;
        /// <summary>
        /// When true, a run only writes the property and reports success, without executing the
        /// action or touching the recent list.
        /// </summary>
        private bool isOnlySet;

        public HclColorPickerActor(uint propertyId)
        {
            this.propertyId = propertyId;
        }

        public HclColorPickerActor(uint propertyId, bool isOnlySet)
            : this(propertyId)
        {
            this.isOnlySet = isOnlySet;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (propertyId == 0)
            {
                return false;
            }

            BriraTor.TalretecAction action = HclActionManager.GetInstance().CreateAction(Marker, ActionId);
            if (action == null)
            {
                return false;
            }

            ColorInfo info = OnGetColorInfo(args.Sender);
            if (info  == null)
            {
                action.Dispose();
                return false;
            }

            // The current value is saved before the write so it can be restored below when
            // execution fails or the run is a preview.
            HclDlgApp.Instance.AppProperty.GetProperty(this.propertyId, ref colorOld);

            // ColorInfo.Argb is packed into the uint form that the property store takes.
            uint color = Hcl.Define.HclUtil.ColorToInt(info.Argb);
            HclDlgApp.Instance.AppProperty.SetProperty(this.propertyId, color);

            if (isOnlySet)
            {
                action.Dispose();
                return true;
            }

            bool result = action.Execute(null);
            action.Dispose();

            // Only a successful run with no preview data counts as final; anything else, including
            // a preview that succeeded, rolls the property back to colorOld.
            if (result && args.PreviewDatas == null)
            {
                ((Talretec.Office.Util.OfficeRecentManager)HclDlgApp.RecentManager).AddColor(HclDlgApp.PathManager.AppName, info, 10, null);
            }
            else
            {
                HclDlgApp.Instance.AppProperty.SetProperty(this.propertyId, colorOld);
            }

            return result;
        }

        /// <summary>
        /// Returns null when the sender is not a ColorPicker or has no current color, which OnRun
        /// treats as failure after disposing the action.
        /// </summary>
        protected ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorPicker tempt =
                sender as Talretec.Controls.Widgets.ColorPicker;

            if (tempt == null || tempt.CurrentColor == null)
            {
                return null;
            }
            
            return tempt.CurrentColor;
        }
    }

    internal abstract class ColorButtonActor : HclFrameActor
    {
        protected HclAppProperty.Key globalColorKey;
        /// <summary>
        /// Name of a command run in place of the action when the sender yields no color; null or
        /// empty makes such a run just return false.
        /// </summary>
        private string emptyCommandName;

        public ColorButtonActor(HclAppProperty.Key globalColorKey, string emptyCommandName)
        {
            this.globalColorKey = globalColorKey;
            this.emptyCommandName = emptyCommandName;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            BriraTor.TalretecAction action = HclActionManager.GetInstance().CreateAction(Marker, ActionId);
            if (action == null)
            {
                return false;
            }

            ColorInfo info = OnGetColorInfo(args.Sender);
            if (info == null)
            {
                action.Dispose();
                return (string.IsNullOrEmpty(emptyCommandName) == false) ? HclDlgApp.ActorManager.Run(emptyCommandName, Marker) : false;
            }

            // Subclasses may replace the conversion; a null set aborts the run after the action is
            // disposed.
            TalretecParameterSet set = OnToParameterSet(info);
            if (set == null)
            {
                action.Dispose();
                return false;
            }

            bool result = action.Execute(set);
            action.Dispose();

            // The executed set is cloned into a fresh set of this command's SetId before saving,
            // because set itself is disposed right after this block.
            if (result && args.PreviewDatas == null)
            {
                // Save
                TalretecParameterSet temptSet = new TalretecParameterSet(SetId);
                set.Clone(temptSet);

                OnSaveColorSet(temptSet);

                // Recent
                ((Talretec.Office.Util.OfficeRecentManager)HclDlgApp.RecentManager).AddColor(HclDlgApp.PathManager.AppName, info, 10, null);
            }

            set.Dispose();
            return result;
        }

        protected virtual Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorButton tempt = null;
            if (sender is Talretec.Controls.Widgets.ColorButton)
            {
                tempt = sender as Talretec.Controls.Widgets.ColorButton;
            }

            if (tempt == null)
            {
                return null;
            }

            return tempt.ColorInfo;
        }

        protected virtual TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
        {
            return Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        /// <summary>
        /// The default stores the cloned set under globalColorKey; subclasses may store it
        /// elsewhere.
        /// </summary>
        protected virtual void OnSaveColorSet(TalretecParameterSet set)
        {
            HclDlgApp.Instance.AppProperty.SetProperty(globalColorKey, set);
        }
        
        /// <summary>
        /// Keeps its own disposed flag, separate from the base class's, so a second call returns
        /// before reaching base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (emptyCommandName != null)
                {
                    emptyCommandName = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private bool disposed;
    }

    internal abstract class ColorPickerActor : ColorButtonActor
    {
        /// <summary>
        /// Passes an empty fallback name, so a run without a picked color returns false instead of
        /// running another command.
        /// </summary>
        public ColorPickerActor(HclAppProperty.Key globalColorKey)
            : base(globalColorKey, "")
        {
        }

        protected override Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorPicker tempt = sender as Talretec.Controls.Widgets.ColorPicker;

            if (tempt == null || tempt.CurrentColor == null)
            {
                return null;
            }

            return tempt.CurrentColor;
        }
    }
}
