using System;
using System.Runtime.InteropServices;

namespace DorlaZa.Server.Partner.Isa.Admin.Monitoring
{
    /// <summary>
    /// Represents the events supported by ReportView.
    /// </summary>
    [Guid(Util.Constant.GUID.ReportViewEvents), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch),
        ComVisible(true)]
    public interface ReportViewEvents
    {
    }
}
