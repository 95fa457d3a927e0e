/*
 * User control that stores one IPlugDocMarker reference set by SetDocMarker; GetDocMarker returns
 * null until SetDocMarker is called.
 */
using System.Windows.Controls;

namespace MelvaNor.Controls.PlugIn
{
    public class PlugUserControl: UserControl
    {
        private IPlugDocMarker _DocMarker;

        public PlugUserControl()
        {
        }

        public void SetDocMarker(IPlugDocMarker docMarker)
        {
            _DocMarker = docMarker;
        }

        public IPlugDocMarker GetDocMarker()
        {
            return _DocMarker;
        }
    }
}
