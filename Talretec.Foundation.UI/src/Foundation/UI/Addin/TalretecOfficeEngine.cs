/*
 * Exposes a FrameEngine through ITalretecOfficeEngine as read-only properties, each forwarding to
 * the matching FrameEngine getter. After Dispose drops the reference, the string properties return
 * string.Empty and IsSessionValid returns false, so callers holding this object get neutral values
 * instead of exceptions.
 */
using Talretec.Foundation.Interface;
using Talretec.Frame;

namespace Talretec.Foundation.UI.Addin
{
    internal sealed class TalretecOfficeEngine : ITalretecOfficeEngine
    {
        private FrameEngine FrameEngine { get; set; }

        public TalretecOfficeEngine(FrameEngine engine)
        {
            FrameEngine = engine;
        }

        public void Dispose()
        {
            // Does not dispose the FrameEngine itself; only this wrapper's link to it is cut.
            FrameEngine = null;
        }


        public string CurrentFileName
        {
            get
            {
                if (FrameEngine != null)
                {
                    return FrameEngine.GetCurrentFileName();
                }
                return string.Empty;
            }
        }

        public string OTT
        {
            get
            {
                if (FrameEngine != null)
                {
                    return FrameEngine.GetOTT();
                }
                return string.Empty;
            }
        }

        public string AccountSid
        {
            get
            {
                if (FrameEngine != null)
                {
                    return FrameEngine.GetAccountSid();
                }
                return string.Empty;
            }
        }

        public bool IsSessionValid
        {
            get
            {
                return FrameEngine != null && FrameEngine.IsSessionValid();
            }
        }
    }
}
