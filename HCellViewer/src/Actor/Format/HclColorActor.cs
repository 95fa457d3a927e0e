/*
 * Connects text, fill, line-spacing and cell-pattern controls to document actions. Most classes
 * are thin subclasses that pass a numeric key, and for default-colour actors a colour value, to a
 * base actor. LineSpaceComboActor builds a format parameter set from defaults or from the selected
 * object, edits its spacing items, then applies it along the same path it was filled.
 * CellHatchListActor turns a list index into a pattern action id and shows the chosen pattern's
 * image on the nearest menu button above it.
 */
using System;

using HclAppModule;

using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Format
{
    /// <summary>
    /// Uses the same first argument, 100u, as TextColorActor and TextFillColorListActor below, so
    /// these three controls share one key.
    /// </summary>
    class TextFillDefaultActor : HclDefaultColorActor
    {
        public TextFillDefaultActor()
            : base(100u, 0u)
        {
        }
    }

    class TextColorActor : HclColorPickerActor
    {
        public TextColorActor()
            : base(100u)
        {
        }
    }

    class TextFillColorActor : ColorButtonActor
    {
        public TextFillColorActor()
            : base(HclAppProperty.Key.TextFillColor, "FillEmpty")
        {
        }

        /// <summary>
        /// Uses the clicked button when available, otherwise the text colour button found in the
        /// frame window.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            ColorButton button = null;
            // The is test is false for a null sender as well, so both null and non-button senders
            // fall back to the lookup by name.
            if (sender is ColorButton)
            {
                button = sender as ColorButton;
            }
            else
            {
                // The lookup result is cast with as, so a control that is found but is not a
                // ColorButton also ends as null.
                button = HclApp.Instance.Current.FrameWindow.Find("IDS_TextColor", true) as ColorButton;
            }
            // Callers get null when neither the sender nor the named control yields a ColorButton.
            if (button == null)
                return null;

            return button.ColorInfo;
        }
    }

    class TextFillColorListActor : HclColorPickerActor
    {
        public TextFillColorListActor()
            : base(100u)
        {
        }
    }

    class LineSpaceComboActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            SpinCombo sender = args.Sender as SpinCombo;
            if (sender == null)
                return false;

            var frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            // Reads Current again rather than using frame; the frame check above comes first.
            HclDocProxy docProxy = HclApp.Instance.Current.DocProxy;
            if (docProxy == null)
                return false;

            var action = frame.CreateAction(53889);
            if (action == null)
                return false;

            // From here on, every failure return disposes both this set and the action before
            // leaving.
            TalretecParameterSet set = new TalretecParameterSet(1098);

            // For a cell range the format action's defaults are used; otherwise the selected
            // object fills and applies the set.
            if (docProxy.IsRangeSelected())
            {
                // On failure the set holds no usable defaults, so nothing is applied and both
                // objects are released.
                if (!action.GetDefault(set))
                {
                    if(set != null)
                    {
                        set.Dispose();
                        set = null;
                    }
                    action.Dispose();
                    action = null;
                    return false;
                }
            }
            else
            {
                // This fill step passes true; the apply step further down passes false for the
                // same call.
                docProxy.OnFormatObject(set, true);
            }

            // Without this sub-set there are no spacing items to edit, so the method gives up and
            // releases both objects.
            TalretecParameterSet sheetSet = set.GetItemSet(23043);
            if (sheetSet == null)
            {
                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                action.Dispose();
                action = null;
                return false;
            }

            // Spacing is sent in hundredths and clamped to 0..50000; e.g. 1.2 becomes 120.
            int lineSpace = (int)Math.Round(Convert.ToDouble(Talretec.Controls.Native.UnitTypeConverter.ValueToString(sender.Cur, Talretec.Controls.UnitType.None, sender.BaseUnit, sender.Precision, sender.Ratio)) * 100);

            // Example of the clamp: -0.5 gives -50 and becomes 0; 600 gives 60000 and becomes
            // 50000.
            if (lineSpace < 0)
                lineSpace = 0;
            // The clamp runs before the doubling below, so the value written can still reach
            // 100000 when item 16391 is non-zero.
            if (lineSpace > 50000)
                lineSpace = 50000;

            // When item 16391 is non-zero the value is doubled, e.g. 120 becomes 240.
            if (sheetSet.GetUInt(16391) != 0)
                lineSpace = lineSpace << 1;

            int flag = 0;
            // The flag starts from whatever the filled set holds; the 0 above is always
            // overwritten.
            flag = sheetSet.GetInt(16480);
            // Sets flag bits 32 and 64 while keeping bits already present in the defaults.
            flag |= 32;
            flag |= 64;


            // All reads from sheetSet are done by now, so these writes only change what is sent to
            // the apply step.
            set.SetInt(23074, 2, 1);

            // Item 16391 is written back with the same value that was read for the doubling check.
            sheetSet.SetInt(16391, 6, sheetSet.GetUInt(16391));
            sheetSet.SetInt(16392, 4, lineSpace);
            // The flag written here keeps its original bits plus 32 and 64.
            sheetSet.SetInt(16480, 8, flag);

            // Range and object must take the same path here as when the set was filled above.
            if (docProxy.IsRangeSelected())
            {
                // The execute result is ignored; the method reports true once the set was applied.
                action.Execute(set);
            }
            else
            {
                docProxy.OnFormatObject(set, false);
            }

            if(set != null)
            {
                set.Dispose();
                set = null;
            }

            // The action is released on both branches, even when the object path applied the set
            // without it.
            action.Dispose();
            action = null;

            return true;
        }
    }

    /// <summary>
    /// Maps a chosen pattern in the list to its own action, and updates the button image to match
    /// the choice.
    /// </summary>
    class CellHatchListActor : HclSelectEditableActor
    {
        /// <summary>
        /// None is -1 so the 0-based list index maps straight to the patterns from Solid onward.
        /// </summary>
        public enum Pattern
        {
            None = -1,
            Solid = 0,
            Gray75,
            Gray50,
            Gray25,
            Gray16,
            Gray8,
            Horz,
            Vert,
            Down,
            Up,
            Checker,
            SemiGray75,
            LightHorz,
            LightVert,
            LightDown,
            LightUp,
            Grid,
            CrissCross
        };

        #region Action

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Every item gets the same parameter set id; only the action id differs between
            // patterns.
            return new TalretecParameterSet(0);
        }

        /// <summary>
        /// Item indexes -1 through 17 map in order to 54865..54883; e.g. Gray50 (2) gives 54868.
        /// Any other index gives -1.
        /// </summary>
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            switch (itemIndex)
            {
                case (int)Pattern.None:
                    return 54865;
                case (int)Pattern.Solid:
                    return 54866; //IDA_CG_PatternSolid
                case (int)Pattern.Gray75:
                    return 54867; //IDA_CG_Pattern75Gray
                case (int)Pattern.Gray50:
                    return 54868; //IDA_CG_Pattern50Gray
                case (int)Pattern.Gray25:
                    return 54869; //IDA_CG_Pattern25Gray
                case (int)Pattern.Gray16:
                    return 54870; //IDA_CG_Pattern16Gray
                case (int)Pattern.Gray8:
                    return 54871; //IDA_CG_Pattern8Gray
                case (int)Pattern.Horz:
                    return 54872; //IDA_CG_PatternHorz
                case (int)Pattern.Vert:
                    return 54873; //IDA_CG_PatternVert
                case (int)Pattern.Down:
                    return 54874; //IDA_CG_PatternDown
                case (int)Pattern.Up:
                    return 54875; //IDA_CG_PatternUp
                case (int)Pattern.Checker:
                    return 54876; //IDA_CG_PatternChecker
                case (int)Pattern.SemiGray75:
                    return 54877; //IDA_CG_PatternSemiGray75
                case (int)Pattern.LightHorz:
                    return 54878; //IDA_CG_PatternLightHorz
                case (int)Pattern.LightVert:
                    return 54879; //IDA_CG_PatternLightVert
                case (int)Pattern.LightDown:
                    return 54880; //IDA_CG_PatternLightDown
                case (int)Pattern.LightUp:
                    return 54881; //IDA_CG_PatternLightUp
                case (int)Pattern.Grid:
                    return 54882; //IDA_CG_PatternGrid
                case (int)Pattern.CrissCross:
                    return 54883; //IDA_CG_PatternCrissCross
            }

            return -1;
        }

        /// <summary>
        /// Walks up the parents to the first menu or command explorer button and shows the chosen
        /// pattern as its image.
        /// </summary>
        protected override void ParentControllUpdate(Talretec.Controls.Views.View parent, int groupIndex, int itemIndex)
        {
            // The image is taken by itemIndex, so the data source's image order must match the
            // list order for the picture to match the pattern.
            Talretec.Controls.DataSource source = HclApp.DataSourceManager.GetAt("IDD_FormatCellPatterns_SM");

            while (parent != null)
            {
                if(parent is Button)
                {
                    if((parent as Button).ContainerType == Talretec.Controls.ContainerType.Submenu
                        || (parent as Button).ContainerType == Talretec.Controls.ContainerType.CommandExplorer)
                    {
                        (parent as Button).Image = source.GetImage(itemIndex);
                        // Stops at the first matching button so outer containers keep their image.
                        break;
                    }
                }

                // The parent is cast with as, so a parent that is not a View ends the walk just as
                // reaching the top does.
                parent = parent.Parent as Talretec.Controls.Views.View;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds no members; all its behaviour comes from HclParamActor.
    /// </summary>
    class CellHatchActor : HclParamActor
    {
        
    }

    class CellHatchNoneActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HclApp.Instance.Current;

            if (frame == null)
                return false;


            // The action id comes from the base actor, so this class works with whichever id the
            // command is bound to.
            var action = frame.CreateAction(ActionId);
            if (action == null)
                return false;

            // The action is run with an empty parameter set, so it gets no parameters.
            TalretecParameterSet set = new TalretecParameterSet(0);
            // The result of Execute is returned unchanged after both objects are released.
            bool isSuccess = action.Execute(set);
            if (set != null)
            {
                set.Dispose();
                set = null;
            }
            action.Dispose();
            action = null;

            return isSuccess;
        }
    }

    /// <summary>
    /// Uses the same first argument, 107u, as CellHatchColorListActor.
    /// </summary>
    class CellHatchColorDefaultActor : HclDefaultColorActor
    {
        public CellHatchColorDefaultActor()
            : base(107u, 0xDFFFFFFFu)
        {
        }
    }

    class CellHatchColorActor : HclParamActor
    {

    }

    class CellHatchColorListActor : HclColorPickerActor
    {
        public CellHatchColorListActor()
            : base(107u)
        {
        }
    }

    /// <summary>
    /// Uses the same first argument, 101u, as CellFillColorListActor.
    /// </summary>
    class CellFillEmptyActor : HclDefaultColorActor
    {
        public CellFillEmptyActor()
            : base(101u, 0xFFFFFFFFu)
        {
        }
    }

    class CellFillColorActor : HclParamActor
    {

    }

    class CellFillColorListActor : HclColorPickerActor
    {
        public CellFillColorListActor()
            : base(101u)
        {
        }
    }

    /// <summary>
    /// Uses the same first argument, 108u, as TapColorListActor.
    /// </summary>
    class TapColorEmptyActor : HclDefaultColorActor
    {
        public TapColorEmptyActor()
            : base(108u, 0xFFFFFFFFu)
        {
        }
    }

    class TapColorListActor : HclColorPickerActor
    {
        public TapColorListActor()
            : base(108u)
        {
        }
    }
}
