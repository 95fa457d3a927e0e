using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// The AI assistant manager of an office app; an app derives from it for its own assistant
    /// (name, commands it answers).
    /// </summary>
    public class OfficeAIManager : AIManager
    {
        public OfficeAIManager(Engine engine)
            : base(engine)
        {
        }
    }
}
