// Replacement for the UDDI client library Microsoft.Uddi: the connection and the errors. It asks no server: the
// registry is a small local XML file named by InquireUrl (see UddiRegistry.cs and stubs/uddi-sample/).
using System;

namespace Microsoft.Uddi
{
    public enum AuthenticationMode
    {
        None
    }

    /// <summary>
    /// Names the registry that the requests ask. The file is read again by every Send, so edits to it and a
    /// changed InquireUrl count at once; nothing stays open between calls.
    /// </summary>
    public class UddiConnection
    {
        private string inquireUrl = String.Empty;
        private AuthenticationMode authenticationMode = AuthenticationMode.None;

        public UddiConnection()
        {
        }

        /// <summary>
        /// A local file path or a file:// URL of the registry file.
        /// </summary>
        public string InquireUrl
        {
            get { return inquireUrl; }
            set { inquireUrl = value; }
        }

        public AuthenticationMode AuthenticationMode
        {
            get { return authenticationMode; }
            set { authenticationMode = value; }
        }

        public void Close()
        {
        }

        internal UddiRegistry Load()
        {
            return UddiRegistry.Load(inquireUrl);
        }
    }

    /// <summary>
    /// The registry could not be asked: it is missing, unreadable or not a registry file.
    /// </summary>
    public class UddiException : Exception
    {
        public UddiException(string message) : base(message)
        {
        }

        public UddiException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A get-detail request named a key that the registry does not hold.
    /// </summary>
    public class InvalidKeyPassedException : UddiException
    {
        public InvalidKeyPassedException(string key) : base("The key " + key + " is not in the UDDI registry.")
        {
        }
    }
}
