#if !VSMACRO_STANDALONE

using AlbeNia;
using BriraTor;
using System.Windows;

namespace Hwp.XControl
{
    public abstract class InvokeHelper
    {
        public abstract bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result);
    }
}
#endif
