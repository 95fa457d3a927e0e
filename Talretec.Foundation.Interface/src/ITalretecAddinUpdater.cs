/*
 * Refreshes an add-in's state for a sender widget through the frame engine; implementations are
 * disposable.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddinUpdater : IDisposable
    {
        void Update(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddinBase addinMain);
    }
}
