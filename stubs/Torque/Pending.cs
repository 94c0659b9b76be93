// TEMPORARY (branch w3): namespaces whose stand-ins arrive with the collision issue's merge.
namespace RenveBex.Torque.RenderManager
{
    internal class PendingPlaceholder
    {
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    internal class PendingPlaceholder
    {
    }
}
