namespace Hcl.Actor
{
    /// <summary>
    /// The name some Hcl actors give the frame actor they derive from: their work is in OnRun.
    /// </summary>
    public class HclActor : HclFrameActor
    {
    }
}
