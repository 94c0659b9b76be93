/*
 * Draws a mesh with the assigned material, using a matrix built from the scene group's rotation,
 * and holds a color and translucency flag for it. The `_mesh` field is read here but never
 * assigned, and is skipped when null only during registration. Color and translucency are copied
 * into the mesh once, after registration.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;
using RenveBex.Torque.SceneGraph;
using System.ComponentModel;

namespace RenveBex.Torque.T3D
{
    public abstract class T3DPrimitiveRenderComponent : T3DRenderComponent
    {
        protected T3DSimpleMeshBase _mesh;
        private RenderMaterial _material;
        private Vector4 _color;
        private bool _isTranslucent;

        [Browsable(false)]
        public RenderMaterial Material
        {
            get { return _material; }
            set { _material = value; }
        }

        public Vector4 Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public bool IsTranslucent
        {
            get { return _isTranslucent; }
            set { _isTranslucent = value; }
        }

        public override void Render(SceneRenderState sceneRenderState)
        {
            // Only the group's rotation goes into the matrix, so no translation or scale is passed
            // to the mesh here.
            Matrix mat = Matrix.CreateFromQuaternion(SceneGroup.Rotation);
            _mesh.Render(sceneRenderState, _material, ref mat);

            base.Render(sceneRenderState);
        }

        public override void CopyTo(Core.TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DPrimitiveRenderComponent pc = (T3DPrimitiveRenderComponent)obj;
            pc.Material = Material;
            pc.Color = Color;
            pc.IsTranslucent = IsTranslucent;
        }

        /// <summary>
        /// Later changes to Color or IsTranslucent only update the fields and do not reach the
        /// mesh.
        /// </summary>
        protected override void _PostRegister()
        {
            base._PostRegister();

            if (_mesh != null)
            {
                _mesh.Color = _color;
                _mesh.IsTranslucent = _isTranslucent;
            }
        }
    }
}
