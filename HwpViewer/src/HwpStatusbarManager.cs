/*
 * Keeps the visibility of a fixed set of status bar items, seeded as visible and then overwritten
 * from saved settings through HwpApp.RecentManager. Changes are saved at once and saved again by
 * Dispose. Dirty is set whenever the table may have changed.
 */
using System.Collections.Generic;

namespace Hwp
{
    // 상태표시줄을 관리
    public sealed class HwpStatusbarManager
    {
        /// <summary>
        /// Only the 17 ids added in the constructor are ever present, because SetVisible never adds
        /// an id.
        /// </summary>
        Dictionary<string, bool> statusbarInfos;

        public HwpStatusbarManager()
        {
            statusbarInfos = new Dictionary<string, bool>();

            statusbarInfos.Add("PageInfo", true);
            statusbarInfos.Add("ColumnNo", true);
            statusbarInfos.Add("LineInfo", true);
            statusbarInfos.Add("CharUnit", true);
            statusbarInfos.Add("CharacterInfo", true);
            statusbarInfos.Add("ControlInfo", true);
            statusbarInfos.Add("ViewType", true);
            statusbarInfos.Add("Over", true);
            statusbarInfos.Add("TrackChange", true);
            statusbarInfos.Add("TypingSpeed", true);
            statusbarInfos.Add("MacroPause", true);
            statusbarInfos.Add("MacroStop", true);
            statusbarInfos.Add("Caps", true);
            statusbarInfos.Add("ViewMode", true);
            statusbarInfos.Add("ZoomSlider", true);
            statusbarInfos.Add("ZoomInfo", true);
            statusbarInfos.Add("AddOnInfo", true);
            // Loading must follow seeding, because LoadStatusbarInfos updates only ids that are
            // already present.
            LoadInfo();

            this.Dirty = true;
        }

        public bool Dirty { get; set; }


        public void Dispose()
        {
            this.SaveInfo();
        }

        public bool GetVisible(string id)
        {
            bool visible = true;
            // On a miss, TryGetValue sets visible to false and overrides the preset true, so an
            // unknown id reads as hidden.
            statusbarInfos.TryGetValue(id, out visible);
            return visible;
        }

        public void SetVisible(string id, bool visible)
        {
            // Unknown ids are ignored; nothing is saved and Dirty is not set.
            if (statusbarInfos.ContainsKey(id))
            {
                statusbarInfos.Remove(id);
                statusbarInfos.Add(id, visible);

                this.SaveInfo();

                this.Dirty = true;
            }
        }

        #region I/O
        void SaveInfo()
        {
            HwpApp.RecentManager.SaveStatusbarInfos(this.statusbarInfos);
        }

        void LoadInfo()
        {
            HwpApp.RecentManager.LoadStatusbarInfos(this.statusbarInfos);
        }
        #endregion
    }
}
