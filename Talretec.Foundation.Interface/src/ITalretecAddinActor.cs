/*
 * Runs an add-in action for a sender widget through the frame engine, returning a success flag;
 * implementations are disposable.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddinActor : IDisposable
    {
        bool Run(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddinBase addinMain);
    }
}
