using System;
using System.Collections;
using System.Xml;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileSettings
{
    /// <summary>
    /// Reads and writes the Rules File, an XML document with one DataType section per upload data
    /// type. Each change acts on the section that RulesFileDataType selects, and the file is saved
    /// before the call returns.
    /// </summary>
    public sealed class RuleFileDataSource
    {
        /// <summary>
        /// Path of the Rules File.
        /// </summary>
        private string _rulesFilePath = null;

        /// <summary>
        /// The loaded Rules File.
        /// </summary>
        private XmlDocument _rulesFile = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rulesFilePath">Path of the Rules File.</param>
        public RuleFileDataSource(string rulesFilePath)
        {
            this._rulesFilePath = rulesFilePath;
            this._rulesFile = new XmlDocument();
            this._rulesFile.Load(rulesFilePath);
        }

        /// <summary>
        /// Name of the data type section that the next calls act on, e.g. "INSITE CSV File".
        /// </summary>
        public string RulesFileDataType { get; set; }

        /// <summary>
        /// Tells whether the Rules File has a section for the selected data type.
        /// </summary>
        /// <returns>True when the section is found.</returns>
        public bool IsDataTypeAvailable()
        {
            return this.FindDataType() != null;
        }

        /// <summary>
        /// Enables or disables the upload of the selected data type.
        /// </summary>
        /// <param name="enableDataType">Indicates whether to enable or disable the data type.</param>
        public void EnableDataType(bool enableDataType)
        {
            this.GetDataType().SetAttribute("Enabled", enableDataType ? "true" : "false");
            this._rulesFile.Save(this._rulesFilePath);
        }

        /// <summary>
        /// Appends the paths to the selected data type.
        /// </summary>
        /// <param name="paths">One path, or an array of paths (string[] from .NET, object[] from COM).</param>
        public void AddPathsForDataType(object paths)
        {
            XmlElement dataType = this.GetDataType();
            IEnumerable pathList = paths is string ? new object[] { paths } : (IEnumerable)paths;
            foreach (object path in pathList)
            {
                this.AppendPath(dataType, Convert.ToString(path));
            }
            this._rulesFile.Save(this._rulesFilePath);
        }

        /// <summary>
        /// Appends each trimmed, non-empty part of a comma separated string as a path of the
        /// selected data type.
        /// </summary>
        /// <param name="paths">The comma separated paths.</param>
        public void AddCSVPathsForDataType(string paths)
        {
            XmlElement dataType = this.GetDataType();
            foreach (string path in paths.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
            {
                this.AppendPath(dataType, path);
            }
            this._rulesFile.Save(this._rulesFilePath);
        }

        /// <summary>
        /// Removes every path of the selected data type.
        /// </summary>
        public void ClearPathsForDataType()
        {
            XmlElement dataType = this.GetDataType();
            XmlNode path;
            while ((path = dataType.SelectSingleNode("Path")) != null)
            {
                dataType.RemoveChild(path);
            }
            this._rulesFile.Save(this._rulesFilePath);
        }

        /// <summary>
        /// Sets the tool instance of the selected data type.
        /// </summary>
        /// <param name="toolInstance">Hold tool instance information.</param>
        public void SetToolInstance(string toolInstance)
        {
            this.GetDataType().SetAttribute("ToolInstance", toolInstance);
            this._rulesFile.Save(this._rulesFilePath);
        }

        /// <summary>
        /// Finds the section of the selected data type.
        /// </summary>
        /// <returns>The section, or null when the Rules File has none.</returns>
        private XmlElement FindDataType()
        {
            foreach (XmlElement dataType in this._rulesFile.DocumentElement.SelectNodes("DataType"))
            {
                if (dataType.GetAttribute("Name") == this.RulesFileDataType)
                {
                    return dataType;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the section of the selected data type.
        /// </summary>
        /// <returns>The section.</returns>
        private XmlElement GetDataType()
        {
            XmlElement dataType = this.FindDataType();
            if (dataType == null)
            {
                throw new InvalidOperationException("Data type \"" + this.RulesFileDataType + "\" not found in Rules File " + this._rulesFilePath + ".");
            }
            return dataType;
        }

        /// <summary>
        /// Appends one Path element to a section.
        /// </summary>
        private void AppendPath(XmlElement dataType, string path)
        {
            dataType.AppendChild(this._rulesFile.CreateElement("Path")).InnerText = path;
        }
    }
}
