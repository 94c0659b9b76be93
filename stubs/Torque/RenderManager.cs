// Stand-in for Torque X's render managers (RenveBex.Torque.RenderManager): the render instance handed to materials.
namespace RenveBex.Torque.RenderManager
{
    public class RenderInstance
    {
    }
}
