/*
 * Forwards IRuleFileDataTypeUpdater calls for the "INSITE JSON File" data type to a
 * RuleFileDataSource, and is exposed to COM under a fixed Guid. The source is set to this type in
 * the constructor, which logs if the rules file lacks it. Each operation method sets the type
 * again, because the source's selection is mutable and may be shared. It then makes one call on
 * the source. Failures are logged under Error, the logger is closed, and the exception propagates
 * to the caller.
 */
using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;
namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// The Guid is the COM class identity. Registered clients depend on it staying the same.
    /// </summary>
    [ComVisible(true), Guid("B3507573-4B6C-4EF7-87D1-F9E5FA20348F")]
    public sealed class JSONFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Holds the caller's source object. Its RulesFileDataType selects the target of every call
        /// below.
        /// </summary>
        RuleFileDataSource _ruleFileDataSource;

        public JSONFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            _ruleFileDataSource.RulesFileDataType = "INSITE JSON File";
            // A false result only writes a log entry, so a JSON updater exists even when the rules
            // file has no JSON type.
            if (!_ruleFileDataSource.IsDataTypeAvailable())
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, "Requested data type not found in Rules File.");
            }
        }


        #region IRuleFileDataTypeUpdater Members

        /// <summary>
        /// The caller's flag is passed through unchanged.
        /// </summary>
        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {

                _ruleFileDataSource.RulesFileDataType = "INSITE JSON File";
                // Setting the type just before this call makes the enable or disable apply to
                // JSON, whatever the source had selected.
                _ruleFileDataSource.EnableDataType(enableDataType);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // This logs a second time, under ExceptionOther with code 45000, after the Error
                // logger is closed. The bare throw rethrows the same exception.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45000", ex);
                throw;
            }
        }

        public void AddPaths(object paths)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE JSON File";
                // paths is an untyped object from COM. Its shape is whatever AddPathsForDataType
                // accepts, and this method does no checks of its own.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE JSON File";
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
                _ruleFileDataSource.RulesFileDataType = "INSITE JSON File";
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // SetToolInstance uses code 45001, EnableUpload 45000, so the two failures stay
                // distinct in the log.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45001", ex);
                throw;
            }
        }
        #endregion
    }
}
