using System;
using System.Collections.Generic;
using AlbeNia;
using BriraTor;

namespace HslAppModule
{
    /// <summary>
    /// The parameter sets the ribbon galleries read for the current selection (brush, text brush,
    /// effects, 3-D, transformation), the status-bar texts and the number-box values. With no
    /// native frame a set answers null, a text null and a value (false, 0).
    /// </summary>
    public unsafe partial class HslUIHelper
    {
        /// <summary>Fills a new set of the given id from the native helper; null when it has none.</summary>
        private TalretecParameterSet GetSet(int setKind, int type, int index1, int index2)
        {
            CHslUIHelper* hslUIHelper = this.GetNative();
            if (hslUIHelper == null)
                return null;

            TalretecParameterSet set = new TalretecParameterSet(0);
            if (!Module1.GetUIParameterSet(hslUIHelper, setKind, type, index1, index2, (CTalretecParameterSet*)set.GetNative()))
            {
                set.Dispose();
                return null;
            }
            return set;
        }

        public TalretecParameterSet GetBrushSet(bool isPen)
        {
            return GetSet(0, isPen ? 1 : 0, -1, -1);
        }

        public TalretecParameterSet GetTextBrushSet(bool isPen)
        {
            return GetSet(1, isPen ? 1 : 0, -1, -1);
        }

        public TalretecParameterSet GetImageEffectSet()
        {
            return GetSet(2, 0, -1, -1);
        }

        public TalretecParameterSet GetBackgroundImageEffectSet()
        {
            return GetSet(3, 0, -1, -1);
        }

        public TalretecParameterSet GetTransformationSet()
        {
            return GetSet(4, 0, -1, -1);
        }

        public TalretecParameterSet GetBevelSet(ParameterType type)
        {
            return GetSet(5, (int)type, -1, -1);
        }

        public TalretecParameterSet GetSp3DSet(ParameterType type)
        {
            return GetSet(6, (int)type, -1, -1);
        }

        public TalretecParameterSet GetScene3DSet(ParameterType type)
        {
            return GetSet(7, (int)type, -1, -1);
        }

        public TalretecParameterSet GetEffectSet(ParameterType type)
        {
            return GetSet(8, (int)type, -1, -1);
        }

        /// <summary>The set of a gallery item: type names the gallery, the indexes its item (-1: current).</summary>
        public TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            return GetSet(9, (int)type, groupIndex, itemIndex);
        }

        /// <summary>The page text of the status bar, for example "3 / 12".</summary>
        public string GetStatusBarPageInfo()
        {
            CHslUIHelper* hslUIHelper = this.GetNative();
            if (hslUIHelper == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetStatusBarPageInfo(hslUIHelper, (CHslBaseFrame*)((byte*)this.m_Frame.GetNativeFrame() + 68)));
        }

        /// <summary>The design (master) name of the working slide for the status bar.</summary>
        public string GetStatusBarMasterName()
        {
            CHslUIHelper* hslUIHelper = this.GetNative();
            if (hslUIHelper == null)
                return null;

            return MarshalUtil.ToNetString(Module1.GetStatusBarMasterName(hslUIHelper));
        }

        /// <summary>The value of a number box: whether the selection has one, and the value.</summary>
        public KeyValuePair<bool, float> GetValue(int actionID)
        {
            CHslUIHelper* hslUIHelper = this.GetNative();
            if (hslUIHelper == null)
                return new KeyValuePair<bool, float>(false, 0f);

            float value = 0f;
            bool hasValue = Module1.GetUIValue(hslUIHelper, actionID, &value);
            return new KeyValuePair<bool, float>(hasValue, value);
        }

        /// <summary>
        /// Asks an external add-in command for its state: retValue gets the state; returns whether
        /// the command is enabled.
        /// </summary>
        public bool GetExternalAddInCommandValue(int addinType, int actionId, int value, ref int retValue)
        {
            CHslUIHelper* hslUIHelper = this.GetNative();
            if (hslUIHelper == null)
                return false;

            int state = retValue;
            bool enabled = Module1.GetExternalAddInCommandState(hslUIHelper, (HslExternalAddinType)addinType, actionId, value, &state);
            retValue = state;
            return enabled;
        }
    }
}
