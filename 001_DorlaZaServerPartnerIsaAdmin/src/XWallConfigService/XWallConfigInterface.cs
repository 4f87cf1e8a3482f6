using System;
using System.Runtime.InteropServices;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService
{
    /// <summary>
    /// Represents the events supported by XWallConfig.
    /// </summary>
    [Guid(Util.Constant.GUID.XWallConfigInterface), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch),
        ComVisible(true)]
    public interface XWallConfigInterface
    {
    }
}
