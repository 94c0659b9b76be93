// Stand-in for the materials of the Torque X engine (RenveBex.Torque.Materials), with only the members this code
// base calls.
namespace RenveBex.Torque.Materials
{
    public class RenderMaterial
    {
    }
}
