using System;
using Soltetia.BELVERIX.DorreRo.Models;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class ScannerServiceException : Exception
    {
        public ScannerServiceException(string message) : base(message) { }
        public ScannerServiceException(string message, Exception innerException) : base(message, innerException) { }

    }
    /// <summary>
    /// Catching ScannerServiceException also catches this.
    /// </summary>
    public class ScannerServiceTagNotFoundException : ScannerServiceException
    {
        /// <summary>
        /// Message is read from AppResources at construction, so it follows the culture current
        /// then.
        /// </summary>
        public ScannerServiceTagNotFoundException() : base(AppResources.strTagNotFound) { }

    }

    /// <summary>
    /// The server refused the session (a wrong password, or a token it no longer knows); the user
    /// must log in again.
    /// </summary>
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message) : base(message) { }
    }

    /// <summary>
    /// The server refused the arguments of a call; the session stays.
    /// </summary>
    public class ClientArgsException : Exception
    {
        public ClientArgsException(string message) : base(message) { }
    }
}
