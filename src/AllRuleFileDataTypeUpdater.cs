using System;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;


namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Applies each action to every registered updater, in the order they were added. With nothing
    /// registered, every action is a no-op.
    /// </summary>
    public sealed class AllRuleFileDataTypeUpdater :IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// _dataTypeList to hold all the datatypes.
        /// </summary>
        private List<IRuleFileDataTypeUpdater>  _dataTypeList = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public AllRuleFileDataTypeUpdater()
        {
            _dataTypeList = new List<IRuleFileDataTypeUpdater>();
        }
        /// <summary>
        /// Enable Upload generic method implementation
        /// </summary>
        /// <param name="enableDataType">Indicates whether to enable or disable the data type.</param>
        public void EnableUpload(bool enableDataType)
        {
            try
            {
                // The count is read once, so updaters added while the loop runs are not visited.
                // The first updater that throws stops the loop: earlier ones keep their change and
                // later ones are skipped.
                int count = _dataTypeList.Count;
                for(int i=0;i<count;i++)
                {
                    _dataTypeList[i].EnableUpload(enableDataType);
                }
            }
            catch(Exception exp)
            {
                // The failing updater has already logged the exception and closed its log. The
                // same exception is therefore logged again here, including a second 45000 entry.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45000", exp);
                throw;
            }
        }
        /// <summary>
        /// AddPaths generic method implementation.
        /// </summary>
        /// <param name="paths"> Input paths.</param>
        public void AddPaths(object paths)
        {
            try
            {  
                int count = _dataTypeList.Count;
                for(int i=0;i<count;i++)
                {
                    _dataTypeList[i].AddPaths(paths);
                }
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }
         /// <summary>
        /// AddCSVPaths generic method implementation.
        /// </summary>
        /// <param name="paths"> Input paths.</param>
        public void AddCSVPaths(string paths)
        {
            // Forwarded to every registered updater; only CSVFileUpdater acts on CSV paths.
            try
            {
                int count = _dataTypeList.Count;
                for(int i=0;i<count;i++)
                {
                    _dataTypeList[i].AddCSVPaths(paths);
                }
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }
        /// <summary>
        /// Generic method to clear all the paths in Rules file.
        /// </summary>
        public void ClearPaths()
        {
            try
            {
                int count = _dataTypeList.Count;
                for(int i=0;i<count;i++)
                {
                    _dataTypeList[i].ClearPaths();
                }

            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }
        /// <summary>
        /// SetToolInstance generic method implementation
        /// </summary>
        /// <param name="toolInstance">Input tool instance.</param>
        public void SetToolInstance(string toolInstance)
        {
            try
            {
                int count = _dataTypeList.Count;
                for(int i=0;i<count;i++)
                {
                    _dataTypeList[i].SetToolInstance(toolInstance);
                }
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                // As with enable failures, a child's 45001 entry is written a second time here.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.MANAGED, "45001", exp);
                throw;
            }
        }
        /// <summary>
        /// Add data type to the list.
        /// </summary>
        /// <param name="ruleFileDataType">Input data typ.</param>
        public void AddDataType(IRuleFileDataTypeUpdater ruleFileDataType)
        {
            try
            {
                // There is no null or duplicate check. A null entry makes every later loop throw
                // NullReferenceException, and an updater added twice is applied twice.
                _dataTypeList.Add(ruleFileDataType);
            }
            catch(Exception exp)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.UNMANAGED,exp);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.UNMANAGED);
                throw;
            }
        }
    }
}
