/*
 * Joins ITalretecNumberable and ITalretecCommanding into one interface, adding no members.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecNumberEditable : ITalretecNumberable, ITalretecCommanding
    {
    }
}
