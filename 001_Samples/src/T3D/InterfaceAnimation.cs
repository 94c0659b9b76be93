using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class animates a abitrary value that is bound to another 
    /// component.
    /// </summary>
    public class InterfaceAnimation<T> : ValueAnimation<T>
    {
        /// <summary>
        /// Name of the value interface that this animation is bound to.
        /// </summary>
        private string _interfaceName = string.Empty;

        /// <summary>
        /// Value interface that this animation is bound to.
        /// </summary>
        private ValueInterface<T> _interface;

        /// <summary>
        /// Get/Set the name of the value interface that this animation is
        /// bound to.
        /// </summary>
        public string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
        }

        /// <summary>
        /// Setup this animation
        /// </summary>
        /// <param name="manager">Manager</param>
        /// <returns>True if setup is a success.</returns>
        public override bool Setup(T3DAnimationComponent manager)
        {
            // The interface is found by the type name of T plus InterfaceName; for float, the type
            // name is "Single".
            string type = typeof(T).Name;
            _interface = manager.Owner.Components.GetInterface<ValueInterface<T>>(type, _interfaceName);
            // The interface is resolved only here, so changing InterfaceName later needs another
            // Setup.
            return base.Setup(manager);
        }
    }
}
