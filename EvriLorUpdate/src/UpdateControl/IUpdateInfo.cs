namespace EvriLor.Update.UpdateControl
{
    /// <summary>
    /// The notice addresses the update page shows, as UpdateMain.GetInformation hands them out.
    /// </summary>
    public interface IUpdateInfo
    {
    }
}
