/*
 * Defines a general scanner service exception and a tag-not-found subtype whose message comes from
 * the localized strTagNotFound resource, so callers can catch either the specific case or the
 * general one.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class ScannerServiceException : Exception
    {
        public ScannerServiceException(string message) : base(message) { }

        public ScannerServiceException(string message, Exception innerException) : base(message, innerException) { }

    }

    public class ScannerServiceTagNotFoundException : ScannerServiceException
    {
        public ScannerServiceTagNotFoundException() : base(AppResources.strTagNotFound) { }
    }
}
