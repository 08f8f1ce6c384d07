namespace Soltetia.BELVERIX.DorreRo
{
    using Caliburn.Micro;

    /// <summary>Adapter class to make it convenient from non-IOC capable classes to write to the log.</summary>
    public static class SysLog
    {
        private static ISysLog logger;

        /// <summary>Writes the specified log message.</summary>
        /// <param name="severity">The severity.</param>
        /// <param name="message">The log message.</param>
        public static void Write(SysLogSeverity severity, string message)
        {
            // Resolved on first write rather than at type load, so the container can be configured
            // first. A null result is retried on the next write.
            if (logger == null)
            {
                logger = IoC.Get<ISysLog>();
            }

            // Without a logger the message is dropped.
            if (logger != null)
            {
                logger.Write(severity, message);
            }
        }
    }
}
