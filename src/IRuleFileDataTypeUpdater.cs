using System.Runtime.InteropServices;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Actions that update one data type section of the Rules File, or every registered one.
    /// </summary>
    [ComVisible(true), Guid("C465CB46-CA64-47C1-A558-02735640F96B")]
    public interface IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Enables or disables the upload of the data type.
        /// </summary>
        /// <param name="enableDataType">Indicates whether to enable or disable the data type.</param>
        void EnableUpload(bool enableDataType);

        /// <summary>
        /// Adds the paths to upload for the data type.
        /// </summary>
        /// <param name="paths">One path, or an array of paths.</param>
        void AddPaths(object paths);

        /// <summary>
        /// Adds the paths given as one comma separated string.
        /// </summary>
        /// <param name="paths">The comma separated paths.</param>
        void AddCSVPaths(string paths);

        /// <summary>
        /// Clears the paths of the data type.
        /// </summary>
        void ClearPaths();

        /// <summary>
        /// Sets the tool instance of the data type.
        /// </summary>
        /// <param name="toolInstance">Hold tool instance information.</param>
        void SetToolInstance(string toolInstance);
    }
}
