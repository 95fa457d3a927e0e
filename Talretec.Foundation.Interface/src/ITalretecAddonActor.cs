/*
 * Defines a disposable add-on action run with widget, engine and add-on.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddonActor : IDisposable
    {
        bool Run(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddonBase addonMain);
    }
}
