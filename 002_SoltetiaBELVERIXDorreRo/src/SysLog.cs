using FreshMvvm;

namespace Soltetia.BELVERIX.DorreRo
{
    /// <summary>
    /// Static class used for logging exceptions
    /// </summary>
    public static class SysLog
    {
        /// <summary>
        /// Internal logger instance (resolved in fresh IOC at app startup)
        /// </summary>
        private static ISysLog logger;

        /// <summary>
        /// Log a message with given severity
        /// </summary>
        /// <param name="severity">Message severity</param>
        /// <param name="message">Message to log</param>
        public static void Write(SysLogSeverity severity, string message)
        {
            // The logger is resolved on the first Write, so it must be registered before logging.
            // A null result drops the message, and resolving is retried next call.
            if (logger == null)
            {
                logger = FreshIOC.Container.Resolve<ISysLog>();
            }
            if (logger != null)
            {
                logger.Write(severity, message);
            }
        }
       
    }
}
