// Stand-in for XNA Framework 3.1 namespaces the code imports without using any of their types.
namespace Microsoft.Xna.Framework.Design
{
    internal class NamespacePlaceholder
    {
    }
}

namespace Microsoft.Xna.Framework.Media
{
    internal class NamespacePlaceholder
    {
    }
}
