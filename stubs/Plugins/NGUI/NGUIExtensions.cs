// Replacement for the NGUI plug-in: the namespace NGUI.Extensions, which two game files import
// without using anything from it. C# needs a type in a namespace for the import to resolve.
namespace NGUI.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
