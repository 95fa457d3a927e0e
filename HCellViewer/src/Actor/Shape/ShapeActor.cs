/*
 * Actors for chart marker line styling, OLE object verbs and the object selection workspace. The
 * marker tab actor dispatches on the selected tab, either to other actors by name or to a frame
 * action built from a recent brush. Each list and number actor turns a widget choice into a
 * parameter set for its base class. Several marker actors only inherit outline or fill behavior
 * and set a flag or parameter type in their constructor. Sixteen OLE verb actors share one base
 * that asks the current frame to run the verb id each of them returns.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using BrineVo;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;
using System;
using System.Windows.Controls;
using System.Windows.Interop;


namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Handles the marker line tab: tab 0 clears the outline, tabs 1 and 2 apply a recently used
    /// brush, and tab 3 applies the automatic line only while a chart form is selected.
    /// </summary>
    internal class MarkerLineTabActor : LineTabActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // A sender that is not a Tab widget fails the run.
            if ((args.Sender as Talretec.Controls.Widgets.Tab) is not Talretec.Controls.Widgets.Tab tab)
            {
                return false;
            }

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


            switch (tab.SelectedIndex)
            {
                case 0:
                    {
                        return HclApp.ActorManager.Run("MarkerOutlineEmpty", Marker);
                    }
                // The tab index is passed straight to GetRecentBrush, so tab 2 asks for recent
                // brush 2.
                case (>= 1) and (<= 2):
                    {
                        var recentPen = uiHelper.GetRecentBrush(tab.SelectedIndex);
                        if (recentPen == null)
                        {
                            return false;
                        }

                        TalretecParameterSet set = new(32789);
                        set.SetItemSet(40971, recentPen);
                        var ret = frame.ExecuteSetAction(45842, set);
                        // The brush set and the wrapping set are both disposed after the action,
                        // and the action's result is returned.
                        recentPen.Dispose();
                        recentPen = null;
                        set.Dispose();
                        set = null;

                        return ret;
                    }
                case 3:
                    {
                        // -1 means no chart form is selected, and in that case the automatic line
                        // is not applied.
                        if (uiHelper.GetSelectedChartForm() == -1)
                        {
                            return false;
                        }

                        return HclApp.ActorManager.Run("MarkerLineAuto", Marker);
                    }
                // Any other tab index does nothing and fails.
                default:
                    {
                        return false;
                    }
            }

        }
    }

    internal class MarkerOutlineGradientPresetListActor : OutlineGradientPresetListActor
    {
    }

    internal class MarkerOutlineGradationListActor : OutlineGradationListActor
    {
        /// <summary>
        /// Switches the inherited gradation list to the line parameter type.
        /// </summary>
        public MarkerOutlineGradationListActor()
        {
            ParameterType = HclAppModule.ParameterType.LineType;
        }
    }

    internal class MarkerOutlineGradientBrushAngleActor : OutlineGradientBrushAngleActor
    {
    }

    internal class MarkerOutlineGradientStopActor : OutlineGradientStopActor
    {
    }

    internal class MarkerOutlineEmptyActor : MarkerFillEmptyActor
    {
        public MarkerOutlineEmptyActor()
        {
            // Reuses the fill-empty actor with its outline flag set.
            isOutline = true;
        }
    }

    internal class MarkerOutlineAutoActor : MarkerFillAutoActor
    {
        public MarkerOutlineAutoActor()
        {
            // Reuses the fill-auto actor with its pen flag set.
            isPen = true;
        }
    }

    internal class MarkerDashStyleListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Item 0 sends a list-level set that holds a nested pen set whose value is 0; the
            // nested set is disposed once it is attached.
            if (itemIndex == 0)
            {
                TalretecParameterSet setList = new(32788);
                TalretecParameterSet setPen = new(40971);
                setPen.SetUInt(40962, 6, 0);
                setList.SetItemSet(40971, setPen);
                setPen.Dispose();
                setPen = null;
                return setList;
            }
            else
            {
                // Other items shift down by one, so item 1 sends 0 and item 4 sends 3.
                TalretecParameterSet setPen = new(40963);
                setPen.SetUInt(40963, 6, itemIndex - 1);
                return setPen;
            }
        }
    }

    internal class MarkerPenWidthStyleListActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new(40963);
            // Convert.ToSingle narrows the edited width from double to float.
            set.SetFloat(40961, 10, Convert.ToSingle(value));
            return set;
        }
    }

    internal class MarkerPenCapActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 means no cap is selected, so no parameter set is produced.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new(40963);
            set.SetUInt(40964, 6, itemIndex);
            return set;
        }
    }

    internal class MarkerPenJoinActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new(40963);
            // Maps the list position to the stored join value: position 0 sends 1, 1 sends 2, and
            // 2 sends 0.
            int[] jionArray = {
                1,
                2,
                0
            };
            set.SetUInt(40965, 6, jionArray[itemIndex]);
            return set;
        }
    }

    internal class MarkerLineCompoundListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new(40963);
            // The chosen compound index is written unchanged.
            set.SetUInt(40962, 6, itemIndex);
            return set;
        }
    }

    /// <summary>
    /// Base for the OLE verb actors: Run asks the current frame to perform the verb id from
    /// GetVerbIndex and returns its result.
    /// </summary>
    internal abstract class OleVerbActor : IActor
    {
        abstract protected int GetVerbIndex();

        public bool Run(RunEventArgs args)
        {
            return HclApp.Instance.Current.DoVerbOleClient(GetVerbIndex());
        }

        /// <summary>
        /// Nothing to release, because the actor holds no state.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The subclasses return consecutive ids from 24080 up, found by adding the hexadecimal suffix
    /// of the class name to 24080; for example, 0A gives 24090 and 0F gives 24095.
    /// </summary>
    internal class OleVerb00Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24080;
        }
    }

    internal class OleVerb01Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24081;
        }
    }

    internal class OleVerb02Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24082;
        }
    }

    internal class OleVerb03Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24083;
        }
    }

    internal class OleVerb04Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24084;
        }
    }

    internal class OleVerb05Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24085;
        }
    }

    internal class OleVerb06Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24086;
        }
    }

    internal class OleVerb07Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24087;
        }
    }

    internal class OleVerb08Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24088;
        }
    }

    internal class OleVerb09Actor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24089;
        }
    }

    internal class OleVerb0AActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24090;
        }
    }

    internal class OleVerb0BActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24091;
        }
    }

    internal class OleVerb0CActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24092;
        }
    }

    internal class OleVerb0DActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24093;
        }
    }

    internal class OleVerb0EActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24094;
        }
    }

    internal class OleVerb0FActor : OleVerbActor
    {
        protected override int GetVerbIndex()
        {
            return 24095;
        }
    }

    /// <summary>
    /// Sets the id of the workspace this view actor shows.
    /// </summary>
    internal class ShowObjectSelectWSActor : HclWorkspaceViewActor
    {
        public ShowObjectSelectWSActor()
        {
            WorkspaceId = "IDC_ObjectSelection";
        }
    }
}
