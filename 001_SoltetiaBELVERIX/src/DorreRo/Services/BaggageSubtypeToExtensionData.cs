/*
 * Declares the outcome returned by the scanner service's tag processing, pairing a result code
 * with an optional bag record (null when the one-argument constructor is used), plus a plain
 * airline, subtype-match and exception-data record.
 */
namespace Soltetia.BELVERIX.DorreRo.Services
{
    public struct ProcessTagResult
    {
        public readonly ProcessTagResultEnum Result;
        public readonly MessageHandler.BELVERIXBagData Bag;

        public ProcessTagResult(ProcessTagResultEnum result, MessageHandler.BELVERIXBagData bag)
        {
            this.Result = result;
            this.Bag = bag;
        }
        public ProcessTagResult(ProcessTagResultEnum result)
        {
            this.Result = result;
            this.Bag = null;
        }
    }
    public class BaggageSubtypeToExtensionData
    {
        public string Airline { get; set; }
        public string SubtypeMatch { get; set; }
        public string ExceptionData { get; set; }
    }

}
