using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The recording slide show callbacks: page, time, movie and quality updates.
    /// </summary>
    public interface IHslRecordShowSiteCli
    {
        void OnChangePage(int index);
        void OnUpdate();
        void OnUpdateTime(uint pageTime, uint totalTime);
        void OnUpdateCreateMovieInfo(long size, uint time);
        void OnUpdateViewSize(float width, float height);
        void OnUpdateSaveQuality(uint quality);
    }
}
