using System;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;
using System.Runtime.InteropServices;


namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Class which is responsible for generating Rules file for CSV File data type.
    /// </summary>
    [System.Runtime.InteropServices.Guid("8D37A2E4-8964-4C9B-AF87-FFA787344953")]
    [ComVisible(true)]
    public sealed class  CSVFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Variable to hold RuleFileDataSource class object.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleFileDataSource">Hold the Specific Datatype File Data.</param>
        public CSVFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            // The data source belongs to the caller. Every method reselects "INSITE CSV File" on
            // it because the selector may have been moved to another type in between.
            this._ruleFileDataSource = ruleFileDataSource;
            // Must come before IsDataTypeAvailable, which checks the currently selected type.
            ruleFileDataSource.RulesFileDataType = "INSITE CSV File";

            ////For initial checks for INSITE CSV File Data type in XML Document. 
            ////If not found, it may be third party who is overwriting FIRST specific Rules File.
            if (!this._ruleFileDataSource.IsDataTypeAvailable())
            {
                // Only logged. The updater is still created when the CSV section is missing.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED, "Requested data type not found in Rules File.");
            }
        }
        /// <summary>
        /// Setting the required values of specific data type .
        /// </summary>
        /// <param name="enableDataType">The enableDataType object.</param>
        public void EnableUpload(bool enableDataType)
        {
            try
            {
                //Setting the Current data type 
                this._ruleFileDataSource.RulesFileDataType = "INSITE CSV File";
                // Unlike the ARA and EFC updaters, the flag is passed through, so false does
                // disable this type.
                this._ruleFileDataSource.EnableDataType(enableDataType);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }

        }
        /// <summary>
        /// Adding paths to Rules File for CSVFile data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddPaths(object paths)
        {
            try
            {
                //Setting the Current data type as a CSV File.
                this._ruleFileDataSource.RulesFileDataType = "INSITE CSV File";
                //Adding the paths into the rules file.
                this._ruleFileDataSource.AddPathsForDataType(paths);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }

        /// <summary>
        /// Adding csv paths to Rules File for CSVFile data type.
        /// </summary>
        /// <param name="paths">The paths object.</param>
        public void AddCSVPaths(string paths)
        {
            // This is the only updater whose AddCSVPaths does anything. It takes a string, not the
            // object that AddPaths takes.
            try
            {
                //Setting the Current data type as a CSV File.
                this._ruleFileDataSource.RulesFileDataType = "INSITE CSV File";
                //Adding the paths into the rules file.
                this._ruleFileDataSource.AddCSVPathsForDataType(paths);
            }
            catch (Exception exp)
            {
                // Failures here reach only the unmanaged log; no managed code is written.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED, exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }

        /// <summary>
        /// This method clear the paths in the Data type CSV File.
        /// </summary>
        public void ClearPaths()
        {

            try
            {
                //Setting the Current data type as a CSV File.
                this._ruleFileDataSource.RulesFileDataType = "INSITE CSV File";
                //Clear the paths corresponding to the current Data type.
                this._ruleFileDataSource.ClearPathsForDataType();
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }
        /// <summary>
        /// Set the ToolInstance 
        /// </summary>
        /// <param name="toolInstance">The tool instance object . </param>
        public void SetToolInstance(string toolInstance)
        {
            try
            {
                // Selected first so the tool instance is written into the CSV section and not the
                // last type used.
                this._ruleFileDataSource.RulesFileDataType = "INSITE CSV File";
                this._ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // Code 45001 is logged after the unmanaged log is closed, then the original
                // exception is rethrown.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45001",exp);
                throw;
            }
        }


    }
}
