using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Class which is responsible for updating EFPA data type in Rules File.
    /// </summary>
    [System.Runtime.InteropServices.Guid("878ABC8F-6AD5-48F4-8C8C-9FFBE28138C0")]
    [ComVisible(true)]
    public sealed class EFPAFileUpdater :IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Supplied by the caller. Its RulesFileDataType selector is reset to "INSITE EFPA File" in
        /// every method so each call edits this section.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource = null;
      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleFileDataSource">Hold the Specific Datatype File Data.</param>
        public EFPAFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            this._ruleFileDataSource = ruleFileDataSource;
            // Must precede IsDataTypeAvailable, which checks whichever type is selected.
            ruleFileDataSource.RulesFileDataType="INSITE EFPA File"; 
            ////For initial checks for INSITE EFPA File Data type in XML Document. 
            ////If not found, it may be some third party who is overwriting FIRST specific Rules File.
            if(!this._ruleFileDataSource.IsDataTypeAvailable())
            {
                // Only logged. Construction still succeeds if the EFPA section is absent.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,"Requested data type not found in Rules File.");
            }
        }
        /// <summary>
        /// Setting the Rules file to upload EFPA under the INSITE EFPA File Data Type.
        /// </summary>
        /// <param name="enableDataType">The enableDataType object.</param>
        public void EnableUpload(bool enableDataType)
        {
            try
            {
                // Set the current data type as a EFPA File 
                this._ruleFileDataSource.RulesFileDataType="INSITE EFPA File";
                // Setting the activationflag and type 
                this._ruleFileDataSource.EnableDataType(enableDataType);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45000 is written to the managed log after the unmanaged log is closed. The
                // bare throw keeps the original stack trace.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }
        }

        /// <summary>
        /// Adding the paths to Rules File for EFPA File data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddPaths(object paths)
        {
            // Path failures are logged only to the unmanaged log.
            try
            {
                // Set the CurrentDataType as "INSITE EFPA File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFPA File";   
                // Add paths for EFPA File Data Type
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
            // Does nothing for this type. CSV paths go only to CSVFileUpdater.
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
        ///This method clear the paths in the Data type EFPA File.
        /// </summary>
        public void ClearPaths()
        { 
            try
            {
                //Setting the Current data type as "INSITE EFPA File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFPA File";   
                //Clear the paths corresponding to "INSITE EFPA File"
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
                // Setting the Current data type as "INSITE EFPA File"
                this._ruleFileDataSource.RulesFileDataType="INSITE EFPA File";   
                // Set the tool instance.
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
