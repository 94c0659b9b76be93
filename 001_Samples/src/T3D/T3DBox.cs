/*
 * A box primitive component with a size that cloning copies. Registration builds a box mesh of
 * that size and a bounding box centred on the origin, then flags the scene group's bounds as
 * dirty.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.Core;
using RenveBex.Torque.Util;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D
{
    public class T3DBox : T3DPrimitiveRenderComponent
    {
        private Vector3 _size = Vector3.One;

        public Vector3 Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DBox box = (T3DBox)obj;
            box.Size = Size;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // Size is read only here, so changing it after registration does not rebuild the mesh
            // or the bounds.
            T3DBoxMesh mesh = new T3DBoxMesh();
            mesh.Extents = Size;
            _mesh = mesh;

            // Half the size on each side of the origin: a Size of (2,4,6) gives corners (-1,-2,-3)
            // and (1,2,3).
            _objectBox._value = new Box3F(-Size/2.0f, Size/2.0f);
            SceneGroup.DirtyObjectBox = true;

            return true;
        }
    }
}
