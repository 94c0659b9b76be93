// Stand-in for the Torque X 2D starter template's camera manager (StarterGame2D.Managers), which the game
// calls once: it counts the scene cameras registered in the object database.
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;

namespace StarterGame2D.Managers
{
    public class CameraManager
    {
        private static CameraManager _instance = new CameraManager();

        public static CameraManager Instance
        {
            get { return _instance; }
        }

        public int CameraCount()
        {
            int count = 0;
            foreach (TorqueObject obj in TorqueObjectDatabase.Instance.Objects)
            {
                if (obj is T2DSceneCamera)
                    count++;
            }
            return count;
        }
    }
}
