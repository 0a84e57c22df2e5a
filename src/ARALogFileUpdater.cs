using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Class which is responsible for updating ARALogs data type in Rules File.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("B666411B-A9C6-4065-A0DA-8811158F531C")]
    public sealed class ARALogFileUpdater :IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Supplied by the caller. Its RulesFileDataType selector decides which section each call
        /// edits, so every method sets it first.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource = null;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleFileDataSource">Hold the Specific Datatype File Data.</param>
        public ARALogFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            this._ruleFileDataSource = ruleFileDataSource;
            // Selected before IsDataTypeAvailable, which checks whichever type is currently
            // selected.
            ruleFileDataSource.RulesFileDataType = "INSITE ARA Log File";
            ////For initial checks for INSITE ARALog Log File Data type in XML Document. 
            ////If not found, it may be some third party who is overwriting FIRST specific Rules File.
            if(!this._ruleFileDataSource.IsDataTypeAvailable())
            {
                // Only logged. Construction succeeds even when the ARA Log File section is absent.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,"Requested data type not found in Rules File.");
            }
        }
        /// <summary>
        /// Setting the Rules file to upload ARALog under the INSITE ARALog File Data Type.
        /// </summary>
        /// <param name="enableDataType">The enableDataType object.</param>
        public void EnableUpload(bool enableDataType)
        {
            // enableDataType is ignored and true is always written. Passing false never disables
            // this type, including through AllRuleFileDataTypeUpdater.
            try
            {
                //Set the current data type as a ARALog File 
                this._ruleFileDataSource.RulesFileDataType = "INSITE ARA Log File";
                //AlwaysEnable in Rules File
                //Setting the activationflag and type 
                this._ruleFileDataSource.EnableDataType(true);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45000 goes to the managed log after the unmanaged log is closed. The bare
                // throw keeps the original stack trace.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }
        }

        /// <summary>
        /// Adding the paths to Rules File for ARALogFile data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddPaths(object paths)
        {

			// The selector must be set before AddPathsForDataType, which adds to whatever type is
			// current.
			try
            {
                //Set the CurrentDataType as "INSITE ARA Log File"
                this._ruleFileDataSource.RulesFileDataType = "INSITE ARA Log File";   
                //Add paths for ARALogFile Data Type
                this._ruleFileDataSource.AddPathsForDataType(paths);
            }
            catch(Exception exp)
            {
                // Path failures get no managed code, only the unmanaged entry.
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
            // Does nothing for this type. Only CSVFileUpdater acts on CSV paths.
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
        ///This method clear the paths in the Data type ARALogFile.
        /// </summary>
        public void ClearPaths()
        { 
            try
            {
                //Setting the Current data type as "INSITE ARA Log File"
                this._ruleFileDataSource.RulesFileDataType = "INSITE ARA Log File";
                //Clear the paths corresponding to "INSITE ARA Log File"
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
                // Reset here as in every method. Another updater sharing the data source could
                // have left a different type selected.
                this._ruleFileDataSource.RulesFileDataType = "INSITE ARA Log File";
                ////Set the tool instance.
                this._ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45001",exp);
                // Code 45001 marks a tool instance failure; the stack trace is kept by the bare
                // throw.
                throw ;
            }
        }
    }
}
