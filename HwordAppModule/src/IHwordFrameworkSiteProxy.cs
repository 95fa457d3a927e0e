/*
 * Declares an empty interface: implementing it requires no members at all.
 */
namespace HwordAppModule
{
    public interface IHwordFrameworkSiteProxy
    {
    }
}
