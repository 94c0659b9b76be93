// Stand-in for the scene graph of the Torque X engine (RenveBex.Torque.SceneGraph): the per-frame render state and
// its world matrix stack, with only the members this code base calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.GFX;

namespace RenveBex.Torque.SceneGraph
{
    /// <summary>
    /// A stack of matrices; the top is the current object-to-world transform.
    /// </summary>
    public class MatrixStack
    {
        private List<Matrix> _stack = new List<Matrix>();
        private Matrix _top = Matrix.Identity;

        public Matrix Top
        {
            get { return _top; }
        }

        public void Push()
        {
            _stack.Add(_top);
        }

        public void Pop()
        {
            _top = _stack[_stack.Count - 1];
            _stack.RemoveAt(_stack.Count - 1);
        }

        /// <summary>
        /// Applies the matrix in the local space of the top: Top = mat * Top.
        /// </summary>
        public void MultiplyMatrixLocal(Matrix mat)
        {
            _top = mat * _top;
        }
    }

    public class SceneRenderState
    {
        private MatrixStack _world = new MatrixStack();
        private GFXDevice _gfx = GFXDevice.Instance;

        public MatrixStack World
        {
            get { return _world; }
        }

        public GFXDevice Gfx
        {
            get { return _gfx; }
            set { _gfx = value; }
        }
    }
}
