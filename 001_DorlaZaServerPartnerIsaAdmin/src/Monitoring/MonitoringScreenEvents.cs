using System;
using System.Runtime.InteropServices;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
    /// <summary>
    /// Represents the events supported by MonitoringScreen.
    /// </summary>
    [Guid(Util.Constant.GUID.MonitoringScreenEvents), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch),
        ComVisible(true)]
    public interface MonitoringScreenEvents
    {
    }
}
