/*
 * Holds app-wide static values shared by the scanning code: a pattern for checking ULD numbers,
 * the file names of the sounds played for load outcomes, and the localized scan-result messages.
 */
namespace Soltetia.BELVERIX.DorreRo
{
    /// <summary>
    /// Every member is a mutable public static field, set once before the class is first used. The
    /// ULD pattern matches a 9- or 10-character prefix: a letter, two letters or digits, one letter
    /// or digit, three or four digits, then two letters or digits. It is anchored only at the
    /// start, so longer strings that begin this way also match.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// ULD number validation
        /// </summary>
        public static System.Text.RegularExpressions.Regex ULDregEx = new System.Text.RegularExpressions.Regex(
                                                                                    @"^[A-Z]{1}[A-Z0-9]{2}[A-Z0-9]{1}[0-9]{3,4}[A-Z0-9]{2}");
        /// <summary>
        /// Sound resource name for Not OK to load
        /// </summary>
        public static string SoundNotOkToLoad = "buzzer-4-183895.mp3";
        /// <summary>
        /// Sound resource name for unload notification
        /// </summary>
        public static string SoundUnloadNotify = "challenge.wav";
        /// <summary>
        /// Sounde resource name OK to load
        /// </summary>
        public static string SoundOkToLoad = "8-bit-game-2-186976.mp3";

        /// <summary>
        /// Scan-result messages indexed by result code 0 to 27, so indexing with any code outside
        /// that range throws; index 19 holds the strTooManyQueued text rather than
        /// ScanResultText19.
        /// </summary>
        public static string[] ScanResultTexts = {AppResources.ScanResultText00, AppResources.ScanResultText01, AppResources.ScanResultText02,
                                                AppResources.ScanResultText03, AppResources.ScanResultText04, AppResources.ScanResultText05,
                                                AppResources.ScanResultText06, AppResources.ScanResultText07, AppResources.ScanResultText08,
                                                AppResources.ScanResultText09, AppResources.ScanResultText10, AppResources.ScanResultText11,
                                                AppResources.ScanResultText12, AppResources.ScanResultText13, AppResources.ScanResultText14,
                                                AppResources.ScanResultText15, AppResources.ScanResultText16, AppResources.ScanResultText17,
                                                AppResources.ScanResultText18, AppResources.strTooManyQueued, AppResources.ScanResultText20,
                                                AppResources.ScanResultText21, AppResources.ScanResultText22,
                                                AppResources.ScanResultText23, AppResources.ScanResultText24, AppResources.ScanResultText25, AppResources.ScanResultText26, 
                                                AppResources.ScanResultText27
        };
    }
}
