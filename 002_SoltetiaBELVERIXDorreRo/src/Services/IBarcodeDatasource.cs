using System.Threading.Tasks;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    /*
     * Messages 
     */
    public enum IBarcodeDatasourceMessages
    {
       /// <summary>
       /// Subscribers use ToString() of these members as the message key, so renaming a member
       /// changes the key and silently breaks existing subscriptions.
       /// </summary>
       ScanData,
       SettingsChanged
    }

    /// <summary>
    /// View models subscribe to ScanData with this interface as the sender type and a string
    /// payload.
    /// </summary>
    public interface IBarcodeDatasource
    {
        //startScan / stopScan chnage the scanservice state
        Task startScan();
        Task stopScan();

        //Informs: this needs to be kicked before startScan / stopScan effectively turns into fire and forget mode.
        Task init();

        /// <summary>
        /// Handle to Xamarin.Forms Messagingcenter. Used for informing the user of data. (see IBarcodeDatasourceMessages)
        /// </summary>
        MessagingCenter MessagingCenterHandle { get; }

        /// <summary>
        /// The Xamarin.Forms view used to capture keystrokes from a (bluetooth) device pretending to be a keyboard .
        /// </summary>
        Entry EntryView { get; set; }
    }
}
