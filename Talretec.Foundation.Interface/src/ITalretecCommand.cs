/*
 * Describes a named command by its caption, description and small and large image strings.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecCommand
    {
        string Name { get; }
        string Caption { get; }
        string Desc { get; }
        string SmallImage { get; }
        string LargeImage { get; }
    }
}
