/*
 * Holds one equation macro as a name and its script text.
 */
namespace EqMacro
{
    public class EquationMacro
    {
        public string Name { get; set; }
        public string Script { get; set; }
    }
}
