/*
 * Loads the Rules File named by the first argument and registers one updater per data type, all on
 * a single shared RuleFileDataSource. It then applies four actions to every data type in order:
 * clear paths, enable upload, set the tool instance from the second argument, and add the
 * remaining arguments as paths.
 */
using System;
using System.IO;
using System.Linq;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager;
using Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings;

namespace Example
{
    /// <summary>
    /// Does a calling program's part: sets every data type of a Rules File to upload the given
    /// paths for a tool instance, then prints the Rules File.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Arguments: &lt;rules file&gt; &lt;tool instance&gt; &lt;path&gt;...
        /// </summary>
        public static void Main(string[] args)
        {
            // XmlDocument.Load runs in this constructor, so a missing or malformed Rules File
            // fails here, before any updater is built.
            RuleFileDataSource ruleFileDataSource = new RuleFileDataSource(args[0]);
            AllRuleFileDataTypeUpdater allRuleFileDataTypeUpdater = new AllRuleFileDataTypeUpdater();
            allRuleFileDataTypeUpdater.AddDataType(new ARALogFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new ActivityLogsUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new CSVFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new EFCOutputFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new EFPAFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new EIFFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new FATSCRLogFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new JSONFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new SPT2LogFileUpdater(ruleFileDataSource));
            allRuleFileDataTypeUpdater.AddDataType(new WorkOrderImagesUpdater(ruleFileDataSource));

            // Clearing first makes the paths added below replace those already in the file instead
            // of adding to them.
            allRuleFileDataTypeUpdater.ClearPaths();
            allRuleFileDataTypeUpdater.EnableUpload(true);
            allRuleFileDataTypeUpdater.SetToolInstance(args[1]);
            // Skip(2) leaves only the path arguments; with none, an empty array is passed.
            allRuleFileDataTypeUpdater.AddPaths(args.Skip(2).ToArray());

            // RuleFileDataSource saves after each change, so the text read back here already holds
            // every update.
            Console.WriteLine(File.ReadAllText(args[0]));
        }
    }
}
