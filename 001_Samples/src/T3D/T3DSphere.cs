/*
 * A sphere primitive component with a subdivision count and a radius, defaulting to 5 and 10, both
 * copied on clone. Registration builds a sphere mesh and an object box that encloses it, then
 * flags the scene group's bounds as dirty.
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
    public class T3DSphere : T3DPrimitiveRenderComponent
    {
        private int _subdivisions = 5;
        private float _radius = 10.0f;

        public int Subdivisions
        {
            get { return _subdivisions; }
            set { _subdivisions = value; }
        }

        public float Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DSphere sphere = (T3DSphere)obj;
            sphere.Subdivisions = Subdivisions;
            sphere.Radius = Radius;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // Subdivisions go into the constructor and the radius is set afterward; both are read
            // only here, so later changes need a fresh registration.
            T3DSphereMesh sphere = new T3DSphereMesh(_subdivisions);
            sphere.Radius = _radius;
            _mesh = sphere;

            // The single-value Vector3 constructor fills all three axes, so radius 10 gives a cube
            // from (-10,-10,-10) to (10,10,10).
            _objectBox._value = new Box3F(new Vector3(-_radius), new Vector3(_radius));
            SceneGroup.DirtyObjectBox = true;

            return true;
        }
    }
}
