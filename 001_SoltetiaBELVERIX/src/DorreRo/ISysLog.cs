/*
 * Declares a logging contract that takes a severity and a message, plus a two-value sort-direction
 * enum.
 */
namespace Soltetia.BELVERIX.DorreRo
{
    public enum SysLogSeverity
    {
        Error,
        Warning,
        Info,
        Debug,
        Verbose,
    }

    public interface ISysLog
    {
        void Write(SysLogSeverity severity, string message);
    }

    public enum SortOrder
    {
        Ascending,
        Descending,
    }
}
