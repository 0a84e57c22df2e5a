/*
 * Adapts a RuleFileDataSource to IRuleFileDataTypeUpdater for the "INSITE SPT2 Log File" data
 * type, and registers the class for COM. The constructor stores the source, selects the type and
 * logs if it is not in the rules file. Each forwarding method sets the same type name first and
 * then delegates, so it never depends on what the source had selected before. Errors are logged,
 * the Error logger is closed, and the exception is rethrown.
 */
using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;
namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
	/// <summary>
	/// The fixed COM class identifier. Changing it detaches existing COM registrations.
	/// </summary>
	[ComVisible(true), Guid("3B2C9974-1102-454A-8C0B-346B919406AB")]
	public sealed class SPT2LogFileUpdater : IRuleFileDataTypeUpdater
    {

        /// <summary>
        /// Passed in by the caller and used by every method. Its selected type is state that
        /// persists between calls.
        /// </summary>
        RuleFileDataSource _ruleFileDataSource;


        public SPT2LogFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            _ruleFileDataSource.RulesFileDataType = "INSITE SPT2 Log File";

            // Absence is reported in the log only, and construction continues normally.
            if (!_ruleFileDataSource.IsDataTypeAvailable())
            {
				FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error,"Requested data type not found in Rules File.");
            }
        }


        #region IRuleFileDataTypeUpdater Members

        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {

                // The type is re-selected before enabling in case the source's selection changed
                // since construction.
                _ruleFileDataSource.RulesFileDataType = "INSITE SPT2 Log File";

                // always enable these files
                _ruleFileDataSource.EnableDataType(true);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // The ExceptionOther entry with code 45000 follows the Error entry and the logger
                // close, and then the exception is rethrown.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45000", ex);
                throw;
            }
        }

        public void AddPaths(object paths)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE SPT2 Log File";

                // The paths are stored against whichever type the line above selected, which here
                // is SPT2.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE SPT2 Log File";
                // Without the preceding assignment, this would clear the paths of whatever type
                // the source last selected.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE SPT2 Log File";

                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception ex)
            {
				FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
				FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
				// The code 45001 marks tool-instance failures apart from EnableUpload's 45000.
				FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45001", ex);
                throw;
            }
        }
        #endregion


    }
}
