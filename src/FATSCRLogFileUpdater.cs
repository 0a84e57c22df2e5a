/*
 * Binds a RuleFileDataSource to the "INSITE FATSCR Log File" data type behind the COM-visible
 * IRuleFileDataTypeUpdater interface. The constructor stores the source, selects the type and logs
 * an error if the rules file lacks it. Each forwarding method re-selects the type before calling
 * the source, because the selection is a property the source keeps between calls. Exceptions are
 * logged under Error, that logger is closed, and the exception is rethrown unchanged.
 */
using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;
namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// The class identifier COM clients use to create this updater. It must stay constant across
    /// builds.
    /// </summary>
    [ComVisible(true), Guid("3B86BA98-00A5-4AE4-AE4B-9ED94218325A")]
    public sealed class FATSCRLogFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Assigned once in the constructor and used by every forwarding method.
        /// </summary>
        RuleFileDataSource _ruleFileDataSource;

        public FATSCRLogFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            _ruleFileDataSource.RulesFileDataType = "INSITE FATSCR Log File";
            // Only a log entry results when the type is absent. The constructor does not throw,
            // and the later calls are not blocked.
            if (!_ruleFileDataSource.IsDataTypeAvailable())
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, "Requested data type not found in Rules File.");
            }
        }


        #region IRuleFileDataTypeUpdater Members

        /// <summary>
        /// A caller passing false still gets the type enabled, because the flag is never forwarded.
        /// </summary>
        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {

                _ruleFileDataSource.RulesFileDataType = "INSITE FATSCR Log File";
                // Always enable FATSCR
                _ruleFileDataSource.EnableDataType(true);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // EnableUpload failures are also recorded under ExceptionOther with code 45000,
                // after the Error logger has been closed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45000", ex);
                throw;
            }
        }

        public void AddPaths(object paths)
        {
            try
            {
                // The type is selected immediately before the call, so the paths are added under
                // FATSCR even if the source's selection was changed since the last call.
                _ruleFileDataSource.RulesFileDataType = "INSITE FATSCR Log File";
                _ruleFileDataSource.AddPathsForDataType(paths);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                throw;
            }
        }

        public void AddCSVPaths(string paths)
        {
            try
            {
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                throw;
            }
        }

        public void ClearPaths()
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE FATSCR Log File";
                // The preceding assignment decides which type's paths this clears.
                _ruleFileDataSource.ClearPathsForDataType();
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                throw;
            }
        }

        public void SetToolInstance(string toolInstance)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE FATSCR Log File";
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // The code 45001 distinguishes SetToolInstance failures from EnableUpload's 45000.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45001", ex);
                throw;
            }
        }
        #endregion
    }
}
