/*
 * Keeps the visible or hidden state of each status bar item, keyed by the item's name string. The
 * map is built on first use with every item visible and then overlaid with saved values through
 * the recent manager. Each change made through SetVisible is written back at once and raises
 * Dirty, and Dispose writes once more before dropping the map. Dirty starts true and is only ever
 * set to true here, so clearing it is up to the code that reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hcl
{
    public sealed class HclStatusbarManager
    {
        #region - HclStatusbarManager : enum Id -

        /// <summary>
        ///     상태 표시줄의 Id를 정의하는 열거형
        /// </summary>
        public enum Id
        {
            CellMode,
            KeyCaps,
            KeyNum,
            KeyScrl,
            SelEnd,
            SelMode,
            RecordMacro,			//매크로 기록
            AddInCount,				//추가기능 접속자 수 표시
            Average,
            Count,
            Max,
            Min,
            Sum,
            ViewMode,
            ZoomSlider,
            Zoom,
			PageNumCount,           // 페이지 관리자
        }

        #endregion // enum Id

        #region - HclStatusbarManager : GetIdString() -

        /// <summary>
        ///     상태 표시줄의 Id에 대응하는 문자열을 반환한다.
        /// </summary>
        private static String GetIdString(Id id)
        {
            // Each enum member maps to its own name, and any other value falls through to an empty
            // string, which matches no key in the map.
            switch (id)
            {
            case Id.CellMode:               return "CellMode";
            case Id.KeyCaps:                return "KeyCaps";
            case Id.KeyNum:                 return "KeyNum";
            case Id.KeyScrl:                return "KeyScrl";
            case Id.SelEnd:                 return "SelEnd";
            case Id.SelMode:                return "SelMode";
            case Id.AddInCount:             return "AddInCount";
			case Id.PageNumCount:           return "PageNumCount";  // 페이지 관리자
            case Id.RecordMacro:            return "RecordMacro";
            case Id.Average:                return "Average";
            case Id.Count:                  return "Count";
            case Id.Max:                    return "Max";
            case Id.Min:                    return "Min";
            case Id.Sum:                    return "Sum";
            case Id.ViewMode:               return "ViewMode";
            case Id.ZoomSlider:             return "ZoomSlider";
            case Id.Zoom:                   return "Zoom";
            }
            return "";
        }

        #endregion // GetIdString()

        #region - HclStatusbarManager : constructor -

        /// <summary>
        ///     생성자
        /// </summary>
        public HclStatusbarManager()
        {
            Dirty = true;
        }

        #endregion // constructor

        #region - HclStatusbarManager : Dirty -

        public Boolean Dirty { set; get; }

        #endregion // Dirty

        #region - HclStatusbarManager : Dispose() -

        /// <summary>
        ///     자원을 해제한다.
        /// </summary>
        public void Dispose()
        {
            // Saving goes through StatusbarInfos, so a map that was never built is first created
            // and loaded, then written back unchanged.
            SaveInfo();

            if (statusbarInfos != null)
            {
                statusbarInfos.Clear();
                // After this, the next access to StatusbarInfos rebuilds the map and loads it
                // again from saved settings.
                statusbarInfos = null;
            }
        }

        #endregion // Dispose()

        #region - HclStatusbarManager : StatusbarInfos -

        private Dictionary<String, Boolean> statusbarInfos = null;

        private Dictionary<String, Boolean> StatusbarInfos
        {
            get
            {
                if (statusbarInfos == null)
                {
                    // The field is assigned before LoadInfo runs because LoadInfo reads
                    // StatusbarInfos again, and with the field already set that read returns this
                    // dictionary instead of starting another build.
                    statusbarInfos = new Dictionary<String, Boolean>();

                    // Seeding every item as visible sets the defaults and also fixes the set of
                    // keys, because loading only updates keys present here. For example, a saved
                    // Sum=False turns Sum off, while a saved entry with an unknown id is ignored.
                    statusbarInfos.Add(GetIdString(Id.CellMode    ), true);
                    statusbarInfos.Add(GetIdString(Id.KeyCaps     ), true);
                    statusbarInfos.Add(GetIdString(Id.KeyNum      ), true);
                    statusbarInfos.Add(GetIdString(Id.KeyScrl     ), true);
                    statusbarInfos.Add(GetIdString(Id.SelEnd      ), true);
                    statusbarInfos.Add(GetIdString(Id.SelMode     ), true);
                    statusbarInfos.Add(GetIdString(Id.RecordMacro ), true);
                    statusbarInfos.Add(GetIdString(Id.AddInCount  ), true);
                    statusbarInfos.Add(GetIdString(Id.PageNumCount), true);
                    statusbarInfos.Add(GetIdString(Id.Average     ), true);
                    statusbarInfos.Add(GetIdString(Id.Count       ), true);
                    statusbarInfos.Add(GetIdString(Id.Max         ), true);
                    statusbarInfos.Add(GetIdString(Id.Min         ), true);
                    statusbarInfos.Add(GetIdString(Id.Sum         ), true);
                    statusbarInfos.Add(GetIdString(Id.ViewMode    ), true);
                    statusbarInfos.Add(GetIdString(Id.ZoomSlider  ), true);
                    statusbarInfos.Add(GetIdString(Id.Zoom        ), true);

                    LoadInfo();
                }
                return statusbarInfos;
            }
        }

        #endregion // StatusbarInfos

        #region - HclStatusbarManager : GetVisible() -

        /// <summary>
        ///     상태 표시줄의 특정 항목이 표시되는지의 여부를 반환 한다.
        /// </summary>
        public Boolean GetVisible(Id id)
        {
            String idString = GetIdString(id);
            Boolean visible = true;
            // TryGetValue writes false into visible when the key is missing, so the true above
            // never survives a miss, and an id that maps to an empty string reads as hidden.
            StatusbarInfos.TryGetValue(idString, out visible);

            return visible;
        }

        #endregion // GetVisible()

        #region - HclStatusbarManager : SetVisible() -

        /// <summary>
        ///     상태 표시줄의 특정 항목의 visible값을 설정한다.
        /// </summary>
        public void SetVisible(Id id, Boolean visible)
        {
            String idString = GetIdString(id);

            // An id not in the map is ignored, with no save and no change to Dirty.
            if (StatusbarInfos.ContainsKey(idString))
            {
                StatusbarInfos.Remove(idString);
                StatusbarInfos.Add(idString, visible);
                // The whole map is rewritten to settings on every change, not only the changed
                // item.
                SaveInfo();
                Dirty = true;
            }
        }

        #endregion // SetVisible()

        #region - HclStatusbarManager : SaveInfo() -

        private void SaveInfo()
        {
            HclApp.RecentManager.SaveStatusbarInfos(StatusbarInfos);
        }

        #endregion // SaveInfo()

        #region - HclStatusbarManager : LoadInfo() -

        private void LoadInfo()
        {
            HclApp.RecentManager.LoadStatusbarInfos(StatusbarInfos);
        }

        #endregion // LoadInfo()
    }
}
