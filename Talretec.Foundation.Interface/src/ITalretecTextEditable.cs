/*
 * Joins ITalretecTextable and ITalretecCommanding into one interface, adding no members.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecTextEditable : ITalretecTextable, ITalretecCommanding
    {
    }
}
