/*
 * Returns the text brush gradient index only for an id in the matching group. UIHelper gives an
 * index and a flag, where true means group 0 and false means group 1, and the id's group comes
 * from OnGetGroupIndex. For example, (3, true) yields 3 for a group 0 id and -1 otherwise. A null
 * id, frame or helper also yields -1.
 */
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
    internal class TextOutlineGradientListUpdater : FillGradationListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            KeyValuePair<int, bool> brushIndex = uIHelper.GetGradientBrushIndex(HclAppModule.ParameterType.TextBrushGradient);
            int httType = brushIndex.Value ? 0 : 1;
            int gradientIndex = brushIndex.Key;
            int type = OnGetGroupIndex(id);
            if (httType == type)
                return gradientIndex;

            return -1;
        }
    }
}
