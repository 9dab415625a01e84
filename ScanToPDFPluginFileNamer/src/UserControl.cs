/*
 * Declares the Normal, Error and Backup display modes and the ProceedWithAction choices that
 * FileNamer stores.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using ScanToPDF;
using Vallator.Core;
using QWhale.Editor;

namespace ScanToPDF.Plugin.FileNamer
{
    public enum FileNamerUserControlMode
    {
        Normal,
        Error,
        Backup
    }
    public enum ProceedWithAction
    {
        ErrorCase,
        SaveAsDialog,
        CancelSave
    }
}
