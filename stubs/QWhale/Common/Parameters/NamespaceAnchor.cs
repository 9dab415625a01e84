// Stand-in for the namespace QWhale.Common.Parameters of the commercial Quantum Whale Editor.NET (QWhale):
// the code imports it (015 DocumentSelectorFrame) but uses nothing from it, so only the namespace exists here.
namespace QWhale.Common.Parameters
{
    internal static class NamespaceAnchor
    {
    }
}
