// Stand-in for QWhale.Syntax.CodeCompletion.ICodeCompletionRepository of the commercial Quantum Whale
// Editor.NET (QWhale): what code completion knows, syntax trees and assemblies.
using System.Reflection;

namespace QWhale.Syntax.CodeCompletion
{
    public interface ICodeCompletionRepository
    {
        void RegisterSyntaxTree(ISyntaxTree syntaxTree);
        void UnregisterSyntaxTree(ISyntaxTree syntaxTree);
        void RegisterAssembly(Assembly assembly);
        void FillMembers(IListMembers members, string qualifier);
    }
}
