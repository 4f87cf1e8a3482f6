using System;
using System.Runtime.InteropServices;

namespace DorlaZa.Server.Partner.Isa.Admin
{
    /// <summary>
    /// Represents the events supported by InterfaceController.
    /// </summary>
    [Guid(Util.Constant.GUID.InterfaceControllerEvents), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch),
        ComVisible(true)]
    public interface InterfaceControllerEvents
    {
    }
}
