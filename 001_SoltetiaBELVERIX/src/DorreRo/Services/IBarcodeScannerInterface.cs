using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public enum IBarcodeDatasourceMessages
    {
        ScannerStarted,
        ScannerStopped,
        ScanData,
    }

    /// <summary>
    /// Scan returns the barcode asynchronously, so callers await the read instead of blocking while
    /// the scanner waits for input.
    /// </summary>
    public interface IBarcodeScannerInterface
    {
        /// <summary>
        /// Starts Barcode Reader
        /// </summary>
        void StartScanner();
        /// <summary>
        /// Stop Barcode Scanner
        /// </summary>
        void StopScanner();
        /// <summary>
        /// Returns the scanned barcode
        /// </summary>
        /// <returns></returns>
        Task<string> Scan();
    }

    public interface IBarcodeDatasource
    {
        string Info { get; }
    }
}
