// Stand-in for the outside INSITE MessageLogger library, which is not available here. It holds only
// the log categories that the rule file manager uses.
namespace Torlalor.INSITE.MessageLogger
{
    /// <summary>
    /// Categories of log entries. Each category is written to its own log.
    /// </summary>
    public enum LogCategory
    {
        UNMANAGED,
        MANAGED,
        Error,
        ExceptionOther
    }
}
