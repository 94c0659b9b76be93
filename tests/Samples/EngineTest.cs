using RenveBex.Torque.Core;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.Util;

namespace Tests.Samples
{
    /// <summary>
    /// Base of the 001 tests: fresh engine singletons for each test, and an object builder.
    /// </summary>
    public abstract class EngineTest
    {
        /// <summary>
        /// The engine singletons outlive a test, so they are reset here to keep one test's objects,
        /// ticks and players out of the next.
        /// </summary>
        protected EngineTest()
        {
            TorqueObjectDatabase.Reset();
            ProcessList.Reset();
            FSM.Reset();
            PlayerManager.Reset();
            SceneRenderer.Reset();
        }

        /// <summary>
        /// An unregistered object with a scene group and the given components.
        /// </summary>
        protected static TorqueObject NewObject(T3DSceneComponent scene, params TorqueComponent[] components)
        {
            TorqueObject obj = new TorqueObject();
            obj.Components.AddComponent(scene);
            foreach (TorqueComponent component in components)
                obj.Components.AddComponent(component);
            return obj;
        }
    }
}
