namespace BrineVo
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class SiteCreator
    {
    }
}
