using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Class will contain all methods to update EFC Output File type.
    /// </summary>
    [System.Runtime.InteropServices.Guid("D4378485-FED1-41FD-A11B-A14F244BB7DE")]
    [ComVisible(true)]
    public sealed class EFCOutputFileUpdater:IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Supplied by the caller. Each method reselects "INSITE EFC Output File" before acting,
        /// since the selector is state on the data source that other calls can change.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource = null;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleFileDataSource">Hold the Specific Datatype File Data.</param>
        public EFCOutputFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            this._ruleFileDataSource = ruleFileDataSource;
            // Selected first because IsDataTypeAvailable checks the current type.
            ruleFileDataSource.RulesFileDataType="INSITE EFC Output File";
            ////For initial checks for INSITE EFC Output File Data type in XML Document. 
            ////If not found, it may be some third party who is overwriting FIRST specific Rules File.
            if(!this._ruleFileDataSource.IsDataTypeAvailable())
            {
                // Only logged. The updater is still created and later calls go ahead.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,"Requested data type not found in Rules File.");
            }
        }
        /// <summary>
        /// Setting the Rules file to upload EFC Output File(s) under the INSITE EFC Output File Data Type.
        /// </summary>
        /// <param name="enableDataType">The enableDataType object.</param>
        public void EnableUpload(bool enableDataType)
        {
            try
            {
                //Set the current data type as a EFC Output File 
                this._ruleFileDataSource.RulesFileDataType="INSITE EFC Output File";
                //Setting the activationflag and type 
                // EFC Output file will be always enabled
                this._ruleFileDataSource.EnableDataType(true);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45000 goes to the managed log after the unmanaged log is closed. The bare
                // throw keeps the stack trace.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }
        }

        /// <summary>
        /// Adding the paths to Rules File specific to EFC Output File data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddPaths(object paths)
        {
            // Path failures get no managed code, unlike enable and tool instance failures.
            try
            {
                //Set the CurrentDataType as "INSITE EFC Output File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFC Output File";   
                //Add paths for EFC Output File Data Type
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
            // Empty for this type. Only CSVFileUpdater handles CSV paths.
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
        ///This method clear the paths in the Data type EFC Output File.
        /// </summary>
        public void ClearPaths()
        { 
            try
            {
                // Setting the Current data type as "INSITE EFC Output File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFC Output File";   
                // Clear the paths corresponding to "INSITE EFC Output File"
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
                //// Setting the Current data type as "INSITE EFC Output File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFC Output File";
                ////// Set the tool instance.
                this._ruleFileDataSource.SetToolInstance(toolInstance); 
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45001 marks a tool instance failure.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45001",exp);
                throw ;
            }
        }
    }
}
