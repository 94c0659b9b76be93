using RenveBex.Torque.GameUtil;

namespace ArcadeWrestling
{
    /// <summary>
    /// The main step for our world.
    /// </summary>
    public partial class Game : TorqueGame
    {
    }
}
