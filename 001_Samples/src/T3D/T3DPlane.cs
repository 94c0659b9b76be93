/*
 * A flat plane primitive component with tesselation, width and height, defaulting to 0, 10 and 10,
 * all copied on clone. Registration builds a plane mesh from these values and sets a thin object
 * box, then flags the scene group's bounds as dirty. The box spans the full width and height on
 * each side of the origin, so a width of 10 gives x from -10 to 10.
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
    public class T3DPlane : T3DPrimitiveRenderComponent
    {
        /// <summary>
        /// Stays 0 unless set, and is passed to the mesh constructor at registration.
        /// </summary>
        private int _tesselation;
        private float _width = 10.0f;
        private float _height = 10.0f;

        public int Tesselation
        {
            get { return _tesselation; }
            set { _tesselation = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DPlane plane = (T3DPlane)obj;
            plane.Tesselation = Tesselation;
            plane.Width = Width;
            plane.Height = Height;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // Tesselation is fixed when the mesh is constructed, while width and height are
            // assigned afterward; all three are read only at registration.
            T3DPlaneMesh plane = new T3DPlaneMesh(_tesselation);
            plane.Width = _width;
            plane.Height = _height;
            _mesh = plane;

            // Thickness of 0.1 is arbitrary; important to set it to something non-zero to avoid
            // bugs that otherwise occur parenting T3DPlanes to other scene clients.
            _objectBox.Value = new Box3F(new Vector3(-_width, -_height, -0.1f), new Vector3(_width, _height, 0.1f));
            // Marks the scene group's bounds for recomputation now that the object box has
            // changed.
            SceneGroup.DirtyObjectBox = true;

            return true;
        }
    }
}
