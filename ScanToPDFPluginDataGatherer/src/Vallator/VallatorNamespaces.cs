// The program's namespaces that PlugInMain.cs and GenericCodeEditor.cs import; they use none of their members, so
// they are declared here empty.
namespace Vallator.Extensions
{
}

namespace Vallator.ManagedWIA
{
}

namespace Vallator.Toolkits.ScriptParsers
{
}
