/*
 * Routes IRuleFileDataTypeUpdater calls for the "INSITE Work Order" data type to a
 * RuleFileDataSource. The constructor selects the type and logs an error when the rules file lacks
 * it, without throwing. Each forwarding method selects the type again and makes one call on the
 * source, because the selection is a property the source keeps. EnableUpload always disables the
 * type, while paths and tool instance are still forwarded. Exceptions are logged, the Error logger
 * is closed, and the exception is rethrown.
 */
using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;
namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Adapter for the "INSITE Work Order" data type.
    /// </summary>
    public sealed class WorkOrderImagesUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// The source passed to the constructor. Every method sets its RulesFileDataType before
        /// using it.
        /// </summary>
        RuleFileDataSource _ruleFileDataSource;

        public WorkOrderImagesUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            _ruleFileDataSource.RulesFileDataType = "INSITE Work Order";
            // If the type is missing, the object is still constructed. Only a log entry records
            // the problem.
            if (!_ruleFileDataSource.IsDataTypeAvailable())
            {
				FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, "Requested data type not found in Rules File.");
            }
        }


        #region IRuleFileDataTypeUpdater Members

        /// <summary>
        /// enableDataType is ignored. Even when a caller asks for true, the type is switched off on
        /// the source.
        /// </summary>
        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {

                _ruleFileDataSource.RulesFileDataType = "INSITE Work Order";
                _ruleFileDataSource.EnableDataType(false);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // Failures here are logged a second time under ExceptionOther with code 45000,
                // after the Error logger is closed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45000", ex);
                throw;
            }
        }

        public void AddPaths(object paths)
        {
            try
            {
                // The type is re-selected because another updater or caller using the same source
                // may have changed the selection.
                _ruleFileDataSource.RulesFileDataType = "INSITE Work Order";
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
                _ruleFileDataSource.RulesFileDataType = "INSITE Work Order";
                // This clears the paths held for the type just selected.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE Work Order";
                // The tool instance string is passed on unchanged, with no null or empty check
                // here.
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // The code 45001 separates tool-instance failures from EnableUpload's 45000 in
                // ExceptionOther.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45001", ex);
                throw;
            }
        }
        #endregion


    }
}
