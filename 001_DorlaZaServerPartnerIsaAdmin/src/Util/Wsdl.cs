/*
 * Sort comparers and small data holders for the WSDL admin screens. Each comparer accepts only
 * objects whose runtime type is exactly the expected class and orders them by a culture-sensitive
 * string comparison of one text value. Any other pair, including subclasses, raises an exception,
 * so a mixed or foreign list cannot be sorted with them. The holder classes carry names, ids and
 * port settings between the consoles and the configuration service types.
 */
using System;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
    /// <summary>
    /// Data holders used by the admin consoles
    /// </summary>

    public class WsdlPolicyListComparer : System.Collections.IComparer
    {
        #region IComparer Members
        int System.Collections.IComparer.Compare(object x, object y)
        {
            // Orders list view rows by the text of their second column, so every row being sorted
            // needs at least one subitem after the first.
            if (x.GetType() == typeof(ListViewItem) && y.GetType() == typeof(ListViewItem))
            {
                ListViewItem lx = (ListViewItem)x;
                ListViewItem ly = (ListViewItem)y;
                return string.Compare(lx.SubItems[1].Text, ly.SubItems[1].Text);
            }
            else
                throw new System.Exception("The comparer being used in not valid.");
        }
        #endregion
    }

    public class WsdlOperationComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Compare two operation objects.  To be used in sorting
        /// </summary>
        /// <param name="x">An IsaWsdlOperation object to be compared.</param>
        /// <param name="y">An IsaWsdlOperation object to be compared.</param>
        /// <returns>String comparer return code.</returns>
        #region IComparer Members
        int System.Collections.IComparer.Compare(object x, object y)
        {
            // A null argument fails at GetType before the type check, while null names sort ahead
            // of any non-null name under string.Compare.
            if (x.GetType() == typeof(IsaWsdlOperation) && y.GetType() == typeof(IsaWsdlOperation))
            {
                IsaWsdlOperation op1 = (IsaWsdlOperation)x;
                IsaWsdlOperation op2 = (IsaWsdlOperation)y;

                return string.Compare(op1.name, op2.name);
            }
            else
                throw new System.Exception("The comparer being used in not valid.");
        }
        #endregion
    }

    public class WsdlLibraryItemComparer : System.Collections.IComparer
    {
        #region IComparer Members
        int System.Collections.IComparer.Compare(object x, object y)
        {
            if (x.GetType() == typeof(IsaWsdlLibraryItem) && y.GetType() == typeof(IsaWsdlLibraryItem))
            {
                IsaWsdlLibraryItem obj1 = (IsaWsdlLibraryItem)x;
                IsaWsdlLibraryItem obj2 = (IsaWsdlLibraryItem)y;

                return string.Compare(obj1.name, obj2.name);
            }
            else
                throw new System.Exception("The comparer being used in not valid.");
        }
        #endregion
    }

    public class WsdlDoc
    {
        public string docName;
        public int docId;
    }

    public class Wsdl
    {
        public string wsdlName;
        public int wsdlId;
        public IsaWsdlDocumentItem[] wsdlDocs;
    }

    public class PortSettings
    {
        public string publicNameOrIP;
        public IsaWsdlPort wsdlPort;

        public PortSettings()
        {
            // The parameterless form starts with an empty port object and an empty public name, so
            // callers can fill fields without null checks.
            wsdlPort = new IsaWsdlPort();
            publicNameOrIP ="";
        }

        public PortSettings(IsaWsdlPort port)
        {
            wsdlPort = port;
            // Seeds the public name from the port's publish location, so the port and its settings
            // must both be non-null here.
            publicNameOrIP = port.settings.publishLocation; 
        }
    }

    public class BackEndServerSettings
    {
        public string site;
        public int port;
    }
}
