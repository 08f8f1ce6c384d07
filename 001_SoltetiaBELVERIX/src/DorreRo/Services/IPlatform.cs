/*
 * Declares two platform abstractions: one starts and stops a barcode reader, raises BarcodeRead
 * events and exposes storage and started state; the other reports device identity.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public interface IPlatform
    {
        void StartBarcodeReader();
        void StopBarcodeReader();
        event EventHandler<BarcodeReadEventArgs> BarcodeRead;
        string PersistentStoragePath { get; }
        bool IsStarted { get; }
    }

    public interface IDeviceInfo
    {
        string GetDeviceName();
        string GetDeviceId(string appName);
        string GetDeviceOEMInfo();
    }
}
