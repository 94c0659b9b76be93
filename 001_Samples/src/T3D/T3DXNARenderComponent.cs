/*
 * Renders a model loaded through the resource manager as one mesh render instance per mesh part
 * group. _Load reads the file, caches absolute bone transforms, resolves one material per mesh and
 * builds the object box from mesh bounding spheres. Registration runs _Load. Render loads lazily
 * if the model is still missing, then submits instances under the world stack. Each bone is
 * exposed by name as a transform3D interface, and the component itself as render.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Materials;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;
using RenveBex.Torque.TS;
using System.IO;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Util;

namespace RenveBex.Torque.T3D
{
    public class T3DXNARenderComponent : T3DRenderComponent, IAnimatedObject
    {
        #region Private Members
        
        private string _filename = string.Empty;
        protected Resource<Model> _model;
        /// <summary>
        /// Absolute bone transforms, indexed by bone index; filled once in _Load, so the model
        /// keeps that pose.
        /// </summary>
        private Matrix[] _transforms;
        private bool _convertToTorqueCoords = false;
        /// <summary>
        /// Rotates +90° about X, then 180° about Z (XNA multiplies left to right). Y-up model axes
        /// end up Z-up, and X and Y are negated.
        /// </summary>
        protected static Matrix _xnaToTorqueCoordConversion = (Matrix.CreateRotationX((float)System.Math.PI / 2) * Matrix.CreateRotationZ((float)System.Math.PI));
        /// <summary>
        /// One entry per mesh, indexed like Model.Meshes; an entry is null for a mesh with no parts
        /// and no named material.
        /// </summary>
        private RenderMaterial[] _materials;
        #endregion

        #region Public Members

        public string Filename { get { return _filename; } set { _filename = value; } }

        public Resource<Model> Model { get { return _model; } }

        public bool ConvertToTorqueCoords { get { return _convertToTorqueCoords; } set { _convertToTorqueCoords = value; } }

        #endregion

        #region Constructors

        #endregion

        #region Methods

        public override void Render(SceneRenderState srs)
        {
            base.Render(srs);

            // On a failed load nothing is pushed or submitted for this frame, and the load is
            // attempted again on the next frame.
            if (_model.IsNull && !_Load())
            {
                // Could not create resource
                return;
            }

            // The outer Push/Pop scopes the optional coordinate conversion so it applies to every
            // mesh but not to later renderers.
            srs.World.Push();
            if (_convertToTorqueCoords)
            {
                srs.World.MultiplyMatrixLocal(_xnaToTorqueCoordConversion);
            }

            for (int i = 0; i < _model.Instance.Meshes.Count; ++i)
            {
                ModelMesh mesh = _model.Instance.Meshes[i];

                // Meshes without parts are skipped, which also skips the null material slot _Load
                // may leave for them.
                if (mesh.MeshParts.Count < 1)
                    continue;

                srs.World.Push();
                // Places the mesh by its parent bone's absolute transform on top of the object's
                // world and conversion matrices.
                srs.World.MultiplyMatrixLocal(_transforms[mesh.ParentBone.Index]);

                int numVertices = 0;
                int numPrimitives = 0;
                // All parts are summed into one draw from StartIndex 0 and BaseVertex 0. For
                // example, parts of 100 and 50 vertices with 30 and 20 triangles give 150 vertices
                // and 50 primitives.
                for (int j = 0; j < mesh.MeshParts.Count; j++)
                {
                    numVertices += mesh.MeshParts[j].NumVertices;
                    numPrimitives += mesh.MeshParts[j].PrimitiveCount;
                }

                RenderInstance instance = SceneRenderer.RenderManager.AllocateInstance();
                instance.Type = RenderInstance.RenderInstanceType.Mesh;
                instance.PrimitiveType = PrimitiveType.TriangleList;
                // Stride and declaration come from the first part, so every part is drawn with
                // that vertex format.
                instance.VertexSize = mesh.MeshParts[0].VertexStride;
                instance.VertexDeclaration = mesh.MeshParts[0].VertexDeclaration;
                instance.VertexBuffer = mesh.VertexBuffer;
                instance.BaseVertex = 0;
                instance.VertexCount = numVertices;
                instance.IndexBuffer = mesh.IndexBuffer;
                instance.StartIndex = 0;
                instance.PrimitiveCount = numPrimitives;
                // Top holds the full product of the owner world, optional conversion and bone
                // transforms for this mesh.
                instance.ObjectTransform = srs.World.Top;
                instance.WorldBox = SceneGroup.WorldBox;
                instance.UTextureAddressMode = TextureAddressMode.Wrap;
                instance.VTextureAddressMode = TextureAddressMode.Wrap;

                instance.Material = _materials[i];

                SceneRenderer.RenderManager.AddInstance(instance);

                srs.World.Pop();
            }

            srs.World.Pop();
        }

        public void UpdateAnimation(float dt)
        {
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            // The base registration must succeed before loading. A missing or unloadable file
            // makes registration fail.
            if (!base._OnRegister(owner))
            {
                return false;
            }            

            if (!_Load())
            {
                return false;
            }          

            return true;
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            this.Owner.RegisterCachedInterface("transform3D", null, this, null);
            this.Owner.RegisterCachedInterface("render", null, this, null);

            // A bounds interface exists only when a scene client name is set, and it exposes the
            // _objectBox value that _Load fills.
            if (SceneClientName != null && SceneClientName != string.Empty)
            {
                this.Owner.RegisterCachedInterface("bounds", this.SceneClientName, this, _objectBox);
            }
        }

        protected override void _GetInterfaces(PatternMatch typeMatch, PatternMatch nameMatch, List<TorqueInterface> list)
        {
            if (typeMatch.TestMatch("transform3D"))
            {
                // Each bone whose name matches gets a new in-place transform. It starts from the
                // bone's local transform and is parented to the owner's scene transform when a
                // scene component exists. The model must already be loaded.
                for (int i = 0; i < _model.Instance.Bones.Count; i++)
                {
                    string name = _model.Instance.Bones[i].Name;
                    if (nameMatch.TestMatch(name))
                    {
                        ValueInPlaceInterface<Transform3D> trans3D = new ValueInPlaceInterface<Transform3D>();
                        trans3D._value = new Transform3DInPlace();
                        trans3D._value.LocalMatrix = _model.Instance.Bones[i].Transform;
                        T3DSceneComponent sceneComp = this.Owner.Components.FindComponent<T3DSceneComponent>();
                        if (sceneComp != null)
                        {
                            trans3D._value.ParentTransform = sceneComp.Transform3D;
                        }
                        list.Add(this.Owner.RegisterInterface(this, trans3D));
                    }
                }
            }
            // The render interface wraps this component, and it is returned only when the name
            // pattern matches the scene group name.
            if ((typeMatch.TestMatch("render")) && nameMatch.TestMatch(SceneGroupName))
            {
                TorqueInterfaceWrap<IRenderable3D> render = new TorqueInterfaceWrap<IRenderable3D>();
                this.Owner.RegisterInterface(this, render);
                list.Add(render);
            }
            base._GetInterfaces(typeMatch, nameMatch, list);
        }

        #region  Internal Helper Functions

        protected bool _Load()
        {
            // A null or empty filename fails at once, before the resource manager is asked.
            if (string.IsNullOrEmpty(_filename)) { return false; }

            _model = ResourceManager.Instance.LoadModel(_filename);

            if (_model.IsNull)
            {
                return false;
            }
            _transforms = new Matrix[_model.Instance.Bones.Count];
            _model.Instance.CopyAbsoluteBoneTransformsTo(_transforms);

            _materials = new RenderMaterial[_model.Instance.Meshes.Count];

            for (int i = 0; i < _model.Instance.Meshes.Count; i++)
            {
                FileInfo fi = new FileInfo(_filename);
                // The material name is the file's directory prefix plus the mesh name. For
                // example, "models/tank" with mesh "Turret" gives "models/Turret".
                string materialName = _filename.Substring(0, _filename.Length - fi.Name.Length) + _model.Instance.Meshes[i].Name;

                RenderMaterial material = MaterialManager.Lookup(materialName);

                // Without a registered material, the first part's effect is wrapped in an
                // XNABasicEffect and used for the whole mesh.
                if (material == null && _model.Instance.Meshes[i].MeshParts.Count > 0)
                {
                    material = new XNABasicEffect(_model.Instance.Meshes[i].MeshParts[0].Effect);
                }

                _materials[i] = material;
            }

            // Initalize Bounding Box
            Box3F objectBox = new Box3F(0, 0, 0, 0, 0, 0);
            for (int i = 0; i < _model.Instance.Meshes.Count; i++)
            {
                // Each sphere adds the corners center ± radius on every axis. For example, center
                // (1,0,0) and radius 2 add (3,2,2) and (-1,-2,-2).
                Vector3 bsRadius = new Vector3(_model.Instance.Meshes[i].BoundingSphere.Radius);
                Vector3 bsCenter = _model.Instance.Meshes[i].BoundingSphere.Center;
                objectBox.Extend(bsCenter + bsRadius);
                objectBox.Extend(bsCenter - bsRadius);
            }
            this._objectBox.Value = objectBox;

            // Tells the scene group to recompute its bounds from the new object box.
            SceneGroup.DirtyObjectBox = true;

            return true;
        }

        #endregion

        #endregion
    }
}
