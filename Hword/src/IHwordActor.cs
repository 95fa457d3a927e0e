using BriraTor;
using Talretec.Controls;

namespace Hword
{
    /// <summary>
    /// An actor that runs an engine action: it is bound to its command (Init), fills the action's
    /// parameter set (GetDefault), lets the user change it (Modify), and runs it (Execute).
    /// </summary>
    public interface IHwordActor : IActor
    {
        bool Init(HwordCommand command);

        bool GetDefault(ref TalretecParameterSet engineSet);

        int Modify(ref TalretecParameterSet engineSet);

        bool Execute(TalretecParameterSet engineSet);
    }
}
