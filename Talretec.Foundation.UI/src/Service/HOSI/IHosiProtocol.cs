using System.Collections.Generic;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// One protocol step of the Hosi server: the actions to run and the repeat interval (0 = once).
    /// </summary>
    public interface IHosiProtocol
    {
        List<Action> action { get; set; }
        int interval { get; set; }
    }
}
