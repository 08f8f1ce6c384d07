/*
 * Holds shared values used across the app: a pattern for checking the start of an identifier
 * string, the names of two sound files, and the list of scan result messages. The list is read by
 * position, so each message's index is its result number, from 0 to 25.
 */
namespace Soltetia.BELVERIX.DorreRo
{
    using System.Text.RegularExpressions;

    /// <summary>Application-wide constants.</summary>
    public static class Constants
    {
        /// <summary>
        /// Anchored only at the start, so any string whose first ten or eleven characters fit will
        /// match. The pattern is one capital letter, three capitals or digits, three or four
        /// digits, then two capitals or digits. For example "AKE12345AB" matches as A, KE1, 2345,
        /// AB, and so does the same text with more characters after it.
        /// </summary>
        public static Regex ULDregEx = new Regex(@"^[A-Z]{1}[A-Z0-9]{2}[A-Z0-9]{1}[0-9]{3,4}[A-Z0-9]{2}");

        // Sound file names
        public static string SoundNotOkToLoad = "FAULT.WAV";
        /// <summary>
        /// The file names are plain strings, so the code that plays these sounds must locate the
        /// files itself. Slot 19 of the message list below comes from strTooManyQueued, not from a
        /// numbered ScanResultText entry.
        /// </summary>
        public static string SoundUnloadNotify = "challenge.wav";

        /// <summary>Scan result messages, by index.</summary>
        public static string[] ScanResultTexts = new string[]
        {
            AppResources.ScanResultText00,
            AppResources.ScanResultText01,
            AppResources.ScanResultText02,
            AppResources.ScanResultText03,
            AppResources.ScanResultText04,
            AppResources.ScanResultText05,
            AppResources.ScanResultText06,
            AppResources.ScanResultText07,
            AppResources.ScanResultText08,
            AppResources.ScanResultText09,
            AppResources.ScanResultText10,
            AppResources.ScanResultText11,
            AppResources.ScanResultText12,
            AppResources.ScanResultText13,
            AppResources.ScanResultText14,
            AppResources.ScanResultText15,
            AppResources.ScanResultText16,
            AppResources.ScanResultText17,
            AppResources.ScanResultText18,
            AppResources.strTooManyQueued,
            AppResources.ScanResultText20,
            AppResources.ScanResultText21,
            AppResources.ScanResultText22,
            AppResources.ScanResultText23,
            AppResources.ScanResultText24,
            AppResources.ScanResultText25,
        };
    }
}
