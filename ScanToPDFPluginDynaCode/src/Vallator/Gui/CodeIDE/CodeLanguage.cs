namespace Vallator.Gui.CodeIDE
{
    /// <summary>
    /// The language of the code in the editor.
    /// </summary>
    public enum CodeLanguage
    {
        CS,
        VB,
    }
}
