// Stand-in for Torque X's scene graph (RenveBex.Torque.SceneGraph): the render state handed to materials.
namespace RenveBex.Torque.SceneGraph
{
    public class SceneRenderState
    {
    }
}
