// Stand-in for the Torque X 3D framework types (RenveBex.Torque.T3D) that the 3D samples use but do not
// define: the render and solid interfaces.
namespace RenveBex.Torque.T3D
{
    public interface IRenderable3D
    {
    }

    public interface ISolid3D
    {
    }
}
