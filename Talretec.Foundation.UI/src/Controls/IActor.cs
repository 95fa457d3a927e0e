using System;

namespace Talretec.Controls
{
    /// <summary>
    /// Runs one command. ActorManager creates an actor per run through the app's ActorFactory,
    /// calls Run and disposes it.
    /// </summary>
    public interface IActor : IDisposable
    {
        bool Run(RunEventArgs args);
    }
}
