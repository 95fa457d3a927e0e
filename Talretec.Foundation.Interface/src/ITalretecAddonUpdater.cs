/*
 * Defines a disposable add-on updater called with the sending widget, engine and add-on.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddonUpdater : IDisposable
    {
        void Update(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddonBase addonMain);
    }
}
