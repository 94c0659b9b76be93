// Stand-in for the simulation layer of the Torque X engine (RenveBex.Torque.Sim), with only the members this code
// base calls.
namespace RenveBex.Torque.Sim
{
    /// <summary>
    /// An object whose animation advances each frame.
    /// </summary>
    public interface IAnimatedObject
    {
        void UpdateAnimation(float dt);
    }
}
