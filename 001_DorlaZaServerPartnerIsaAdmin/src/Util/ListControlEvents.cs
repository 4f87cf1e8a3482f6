using System;
using System.Runtime.InteropServices;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
    /// <summary>
    /// Represents the events supported by ListControl. (WSDL ListView Events)
    /// </summary>
    [Guid("B7F63548-F2E5-4aab-88D6-D71E64DA5238"), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch),
        ComVisible(true)]
    public interface ListControlEvents
    {
        /// <summary>
        /// Notifies clients that the to refresh the ListView
        /// </summary>
        [DispId(1)]
        void DoRefreshList();
    }
}
