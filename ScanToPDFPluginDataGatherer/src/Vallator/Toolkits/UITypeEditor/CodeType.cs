using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using ScanToPDF.Plugin.DataGatherer.Properties;
namespace Vallator.Toolkits.UITypeEditor
    {
    public enum CodeType
    {
        /// <summary>
        /// Regex string
        /// </summary>
        Regex,
        /// <summary>
        /// 'Action'-style scripting capability (no implied return)
        /// </summary>
        Expression,
        /// <summary>
        /// C# Conditional scripting capability (returns boolean)
        /// </summary>
        Condition,
        /// <summary>
        /// C# Scripting capability (no implied return)
        /// </summary>
        Script
    }
}
