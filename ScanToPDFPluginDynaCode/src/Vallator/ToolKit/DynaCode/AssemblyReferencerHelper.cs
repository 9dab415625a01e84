using System.Text.RegularExpressions;

namespace Vallator.ToolKit.DynaCode
{
    /// <summary>
    /// Tells the language of a user script.
    /// </summary>
    public static class AssemblyReferencerHelper
    {
        /// <summary>
        /// True for Visual Basic code: Imports, Class ... End Class or Sub ... End Sub lines.
        /// </summary>
        public static bool IsCodeVB(string code)
        {
            if (string.IsNullOrEmpty(code))
                return false;
            return Regex.IsMatch(code, @"^\s*(Imports\s|End\s+(Class|Sub|Function|Namespace)\b)", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                && !Regex.IsMatch(code, @"^\s*using\s+[\w.]+\s*;", RegexOptions.Multiline);
        }
    }
}
