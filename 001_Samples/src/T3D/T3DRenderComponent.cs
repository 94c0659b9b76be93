/*
 * The base for 3D render components: a solid scene client whose Render does nothing until a
 * subclass overrides it.
 */
using RenveBex.Torque.SceneGraph;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    public abstract class T3DRenderComponent : T3DSolidSceneClient, IRenderable3D
    {
        public virtual void Render(SceneRenderState sceneRenderState)
        {
        }
    }
}
