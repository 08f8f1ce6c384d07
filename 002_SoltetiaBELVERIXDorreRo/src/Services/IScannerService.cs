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


}
