using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Class which is responsible for updating ActivityLogs data type in Rules File.
    /// </summary>
    public sealed class ActivityLogsUpdater :IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Supplied by the caller, not created here. Its RulesFileDataType selector decides which
        /// data type section each later call edits.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource = null;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleFileDataSource">Hold the Specific Datatype File Data.</param>
        public ActivityLogsUpdater(RuleFileDataSource ruleFileDataSource)
        {
            this._ruleFileDataSource = ruleFileDataSource;
            // The selector must be set before IsDataTypeAvailable, because that check takes no
            // type and works on whichever type is currently selected.
            ruleFileDataSource.RulesFileDataType="INSITE Activity Log File"; 
            ////For initial checks for INSITE Activity Log File Data type in XML Document. 
            ////If not found, it may be some third party who is overwriting FIRST specific Rules File.
            if(!this._ruleFileDataSource.IsDataTypeAvailable())
            {
                // A missing section is only logged. The updater is still created and later calls
                // are not blocked.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,"Requested data type not found in Rules File.");
            }
        }
        /// <summary>
        /// Setting the Rules file to upload Activity Log under the INSITE Activity Log File Data Type.
        /// </summary>
        /// <param name="enableDataType">The enableDataType object.</param>
        public void EnableUpload(bool enableDataType )
        {
            // The selector is set again on every call because the data source may have been
            // switched to another type since construction. Without it, the change would land in
            // the wrong section.
            try
            {
                //Set the current data type as a Activity Log File 
                this._ruleFileDataSource.RulesFileDataType="INSITE Activity Log File";
                //Setting the activationflag and type 
                this._ruleFileDataSource.EnableDataType(enableDataType );
            }
            catch(Exception exp)
            {
                // The unmanaged log is written and closed before code 45000 goes to the managed
                // log. The bare throw keeps the original stack trace for the caller.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }
        }

        /// <summary>
        /// Adding the paths to Rules File for ActivityLogFile data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddPaths(object paths)
        {
            // Path failures are logged only to the unmanaged log, with no managed code, unlike
            // EnableUpload and SetToolInstance.
            try
            {
                //Set the CurrentDataType as "INSITE Activity Log File"
                this._ruleFileDataSource.RulesFileDataType="INSITE Activity Log File";   
                //Add paths for ActivityLogFile Data Type
                this._ruleFileDataSource.AddPathsForDataType(paths);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw ;
            }
        }
        /// <summary>
        /// dummy method to implement the interface
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddCSVPaths(string paths)
        {
            // Does nothing for this type. CSV paths are acted on only by CSVFileUpdater.
            try
            {
				
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw ;
            }
        }
        /// <summary>
        ///This method clear the paths in the Data type Activity Log File.
        /// </summary>
        public void ClearPaths()
        { 
            try
            {
                //Setting the Current data type as "INSITE Activity Log File"
                this._ruleFileDataSource.RulesFileDataType="INSITE Activity Log File";
                //Clear the paths corresponding to "INSITE Activity Log File"
                this._ruleFileDataSource.ClearPathsForDataType();
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw ;
            }
        }
        /// <summary>
        /// Set the ToolInstance 
        /// </summary>
        /// <param name="toolInstance"> Hold tool instance information</param>
        public void SetToolInstance(string toolInstance)
        {
            try
            {
                this._ruleFileDataSource.RulesFileDataType="INSITE Activity Log File";
                ////Set the tool instance.
                this._ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45001 marks a tool instance failure, as in every updater.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45001",exp);
                throw ;
            }
        }
    }
}
