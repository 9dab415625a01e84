// Stand-in for QWhale.Syntax.CodeCompletionEvent of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Syntax
{
    public delegate void CodeCompletionEvent(object sender, CodeCompletionArgs e);
}
