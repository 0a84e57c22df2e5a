/*
 * Connects the IRuleFileDataTypeUpdater calls to a RuleFileDataSource for the "INSITE Exported
 * Image File" data type, and exposes the class to COM. The constructor keeps the source and checks
 * that the type exists. EnableUpload, AddPaths, ClearPaths and SetToolInstance each select the
 * type on the source again and then forward one operation. On failure they log the exception under
 * Error, close that logger and rethrow.
 */
using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identifier, so changing it breaks clients
    /// registered against the old one.
    /// </summary>
    [ComVisible(true), Guid("B771070E-F59C-4338-B37F-1FB94B3CFD4E")]
    public sealed class EIFFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Supplied by the caller. Its RulesFileDataType property is the selection that each
        /// forwarded operation acts on.
        /// </summary>
        RuleFileDataSource _ruleFileDataSource;

        public EIFFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            _ruleFileDataSource.RulesFileDataType = "INSITE Exported Image File";
            // A missing type is only logged, not thrown, so the object is still built and later
            // calls still go to the source.
            if (!_ruleFileDataSource.IsDataTypeAvailable())
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, "Requested data type not found in Rules File.");
            }
        }

#region IRuleFileDataTypeUpdater Members

        /// <summary>
        /// enableDataType is not read, so the type is enabled on every call. U1 marshals the COM
        /// bool as a single byte.
        /// </summary>
        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {
                 _ruleFileDataSource.RulesFileDataType = "INSITE Exported Image File";
                _ruleFileDataSource.EnableDataType(true);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // After the Error logger is closed, the same failure is logged again under
                // ExceptionOther with code 45000. The bare throw keeps the original stack trace.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45000", ex);
                throw;
            }
        }

        public void AddPaths(object paths)
        {
            try
            {
                // The type is set again because the selection is mutable state on the source. If
                // other code holding the same source changed it, the paths would be added under
                // that other type.
                _ruleFileDataSource.RulesFileDataType = "INSITE Exported Image File";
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
                _ruleFileDataSource.RulesFileDataType = "INSITE Exported Image File";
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
                _ruleFileDataSource.RulesFileDataType = "INSITE Exported Image File";
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception ex)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Error, ex);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.Error);
                // EnableUpload logs 45000 at this point instead, so ExceptionOther entries show
                // which of the two calls failed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.ExceptionOther, "45001", ex);
                throw;
            }
        }

#endregion
    }
}
