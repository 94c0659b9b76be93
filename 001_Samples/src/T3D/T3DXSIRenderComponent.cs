/*
 * Renders a model loaded through the resource manager and plays animation data carried in the
 * model's Tag. _Load binds each runtime animation to the model bones, caches transforms and
 * materials, and builds the object box. Each Render advances the selected animation, recopies the
 * absolute bone transforms and lets the animation data compute its own bone transforms. It then
 * submits one instance per mesh in the same way as the XNA component. Thread auto-advance is kept
 * as a bit mask over the thread interface list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Materials;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;
using RenveBex.Torque.TS;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Util;
using System.Collections.Generic;
using System.IO;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// XSI model
    /// </summary>
    public class T3DXSIRenderComponent : T3DRenderComponent, IAnimatedObject
    {
        #region Private Members
        
        private string _filename = string.Empty;
        protected Resource<Model> _model;
        /// <summary>
        /// Absolute bone transforms, indexed by bone index, refreshed every Render so animated
        /// bones take effect.
        /// </summary>
        private Matrix[] _transforms;
        private bool _convertToTorqueCoords = false;
        /// <summary>
        /// Rotates +90° about X, then 180° about Z, turning Y-up axes into Z-up with X and Y
        /// negated.
        /// </summary>
        protected static Matrix _xsiToTorqueCoordConversion = (Matrix.CreateRotationX((float)Math.PI / 2) * Matrix.CreateRotationZ((float)Math.PI));
        private RenderMaterial[] _materials;
        #endregion

        #region Public Members

        /// <summary>
        /// XSI filename
        /// </summary>
        public string Filename { get { return _filename; } set { _filename = value; } }

        /// <summary>
        /// Model
        /// </summary>
        public Resource<Model> Model { get { return _model; } }

        /// <summary>
        /// Convert to Torque coordinate system
        /// </summary>
        public bool ConvertToTorqueCoords { get { return _convertToTorqueCoords; } set { _convertToTorqueCoords = value; } }

        #endregion

        #region Constructors

        #endregion

        #region Methods
        /// <summary>
        /// Animation content
        /// </summary>
        public List<XSIAnimationContent> Animations;

        /// <summary>
        /// Current XSI Model Animation Index
        /// </summary>
        public int AnimationIndex;

        /// <summary>
        /// Old Index
        /// </summary>
        public int OldAnimationIndex;

        #region Thread Stuff

        // For this object, one could have alternate sequences
        protected List<ValueInPlaceInterface<Thread>> _threadInterfaces;
        /// <summary>
        /// Names are kept in step with _threadInterfaces, since bit positions in the mask are list
        /// indices.
        /// </summary>
        protected List<string> _threadNames;
        /// <summary>
        /// Bit i set means thread i advances in UpdateAnimation. Being an int, the mask covers at
        /// most 32 threads.
        /// </summary>
        protected int _threadAutoAdvance;

        /// <summary>
        /// Taken from the model's Tag in _Load. It is null when the model carries no such data, and
        /// then the custom bone pass in Render is skipped.
        /// </summary>
        XSIAnimationData animationData;

        #endregion

        /// <summary>
        /// Renders the XSI model
        /// </summary>
        /// <param name="srs">The scene render state</param>
        public override void Render(SceneRenderState srs)
        {
            base.Render(srs);

            if (_model.IsNull && !_Load())
            {
                // Could not create resource
                return;
            }

            // Update Animation

            // Play pack animation
            if (Animations != null && Animations.Count > 0)
            {
                // AnimationIndex must lie within Animations. The previous index is recorded before
                // playback each frame.
                OldAnimationIndex = AnimationIndex;
                // Playback is driven by the engine's elapsed game time for the frame, not by
                // UpdateAnimation's dt.
                Animations[AnimationIndex].PlayBack(TorqueEngineComponent.Instance.GameTime.ElapsedGameTime, 1f);
            }

            // The copy runs after playback so _transforms reflects the bone state the animation
            // just set.
            _model.Instance.CopyAbsoluteBoneTransformsTo(_transforms);

            Matrix[] boneTransformsFromAnimation = null;
            if (animationData != null) // Handle Custom Animation
            {

                // The animation data receives the freshly copied absolute transforms, and its own
                // BoneTransforms array holds the result.
                animationData.ComputeBoneTransforms(_transforms);
                boneTransformsFromAnimation = animationData.BoneTransforms;
                int boneCount = boneTransformsFromAnimation.Length;
            }
            

            // The outer Push/Pop scopes the optional coordinate conversion to this model's meshes.
            srs.World.Push();
            if (_convertToTorqueCoords)
            {
                srs.World.MultiplyMatrixLocal(_xsiToTorqueCoordConversion);
            }

            for (int i = 0; i < _model.Instance.Meshes.Count; ++i)
            {
                ModelMesh mesh = _model.Instance.Meshes[i];

                // Meshes without parts are skipped, which also skips any null material slot left
                // by _Load.
                if (mesh.MeshParts.Count < 1)
                    continue;

                srs.World.Push();
                srs.World.MultiplyMatrixLocal(_transforms[mesh.ParentBone.Index]);

                int numVertices = 0;
                int numPrimitives = 0;
                // All parts are merged into one draw starting at index 0. Parts of 100 and 50
                // vertices with 30 and 20 triangles become 150 vertices and 50 primitives.
                for (int j = 0; j < mesh.MeshParts.Count; j++)
                {
                    numVertices += mesh.MeshParts[j].NumVertices;
                    numPrimitives += mesh.MeshParts[j].PrimitiveCount;
                }

                RenderInstance instance = SceneRenderer.RenderManager.AllocateInstance();
                instance.Type = RenderInstance.RenderInstanceType.Mesh;
                instance.PrimitiveType = PrimitiveType.TriangleList;
                // The first part's stride and declaration are used for every part of the mesh.
                instance.VertexSize = mesh.MeshParts[0].VertexStride;
                instance.VertexDeclaration = mesh.MeshParts[0].VertexDeclaration;
                instance.VertexBuffer = mesh.VertexBuffer;
                instance.BaseVertex = 0;
                instance.VertexCount = numVertices;
                instance.IndexBuffer = mesh.IndexBuffer;
                instance.StartIndex = 0;
                instance.PrimitiveCount = numPrimitives;
                instance.ObjectTransform = srs.World.Top;
                instance.WorldBox = SceneGroup.WorldBox;
                instance.UTextureAddressMode = TextureAddressMode.Wrap;
                instance.VTextureAddressMode = TextureAddressMode.Wrap;

                // Materials are indexed by mesh position, matching the array built in _Load.
                instance.Material = _materials[i];

                SceneRenderer.RenderManager.AddInstance(instance);

                srs.World.Pop();
            }

            srs.World.Pop();
        }

        /// <summary>
        /// Updates animation
        /// </summary>
        /// <param name="dt"></param>
        public void UpdateAnimation(float dt)
        {
            // An empty mask returns at once without touching the thread list.
            if (_threadAutoAdvance == 0)
                return;

            // Only threads whose bit is set advance. For example, a mask of 5 (binary 101)
            // advances threads 0 and 2.
            for (int i = 0; i < _threadInterfaces.Count; i++)
                if ((_threadAutoAdvance & (1 << i)) != 0)
                    _threadInterfaces[i].Value.AdvanceTime(dt);
        }

        /// <summary>
        /// Loads specified sequence
        /// </summary>
        /// <param name="sequenceName"></param>
        public virtual void LoadSequence(string sequenceName)
        {
        }

        /// <summary>
        /// Adds thread
        /// </summary>
        /// <param name="threadName"></param>
        /// <param name="sequenceIndex"></param>
        /// <param name="autoAdvance"></param>
        /// <returns></returns>
        public virtual Thread AddThread(string threadName, int sequenceIndex, bool autoAdvance)
        {
            // Forwards with a null start sequence, and returns what the string overload returns.
            return AddThread(threadName, null, autoAdvance);
        }

        /// <summary>
        /// Adds thread
        /// </summary>
        /// <param name="threadName"></param>
        /// <param name="startSequence"></param>
        /// <param name="autoAdvance"></param>
        /// <returns></returns>
        public virtual Thread AddThread(string threadName, string startSequence, bool autoAdvance)
        {
            // Sets the bit for the position of the last entry in _threadNames. With three names
            // that is bit 2, value 4. The method returns null in every case.
            if (autoAdvance)
                _threadAutoAdvance |= (1 << (_threadNames.Count - 1));
            return null;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            // The base registration must succeed first. Registration then fails if the model
            // cannot be loaded.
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

            // A bounds interface is registered only for a non-empty scene client name and exposes
            // _objectBox.
            if (SceneClientName != null && SceneClientName != string.Empty)
            {
                this.Owner.RegisterCachedInterface("bounds", this.SceneClientName, this, _objectBox);
            }
        }

        protected override void _GetInterfaces(PatternMatch typeMatch, PatternMatch nameMatch, List<TorqueInterface> list)
        {
            if (typeMatch.TestMatch("transform3D"))
            {
                // Every bone whose name matches yields a new transform interface. It starts from
                // the bone's local transform and is parented to the owner's scene transform when a
                // scene component is present. This requires a loaded model.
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
            // Returns this component as the render interface when the name pattern matches the
            // scene group name.
            if ((typeMatch.TestMatch("render")) && nameMatch.TestMatch(SceneGroupName))
            {
                TorqueInterfaceWrap<IRenderable3D> render = new TorqueInterfaceWrap<IRenderable3D>();
                this.Owner.RegisterInterface(this, render);
                list.Add(render);
            }
            base._GetInterfaces(typeMatch, nameMatch, list);
        }

        #region  Internal Helper Functions

        /// <summary>
        /// Loads XSI.
        /// </summary>
        /// <returns></returns>
        protected bool _Load()
        {
            // A null or empty filename fails before any resource lookup.
            if (string.IsNullOrEmpty(_filename)) { return false; }


            _model = ResourceManager.Instance.LoadModel(_filename);
            if (_model.IsNull)
            {
                return false;
            }


            // The list is rebuilt on every load. It stays empty when the model has no animation
            // data, and Render then skips playback.
            Animations = new List<XSIAnimationContent>();

            // Is Native Animation Content?
            animationData = _model.Instance.Tag as XSIAnimationData;
            if (animationData != null)
            {
                
                // Animations are appended in dictionary enumeration order, which is the order
                // AnimationIndex refers to. Each is bound to this model's bones first.
                foreach (KeyValuePair<string, XSIAnimationContent> kvp in animationData.RuntimeAnimationContentDictionary)
                {
                    kvp.Value.BindModelBones(_model.Instance);
                    Animations.Add(kvp.Value);
                }
                // Bones are resolved against the model after all animations are bound.
                animationData.ResolveBones(_model.Instance);
            }
            

            _transforms = new Matrix[_model.Instance.Bones.Count];
            // Initial pose. Render refreshes these every frame.
            _model.Instance.CopyAbsoluteBoneTransformsTo(_transforms);

            _materials = new RenderMaterial[_model.Instance.Meshes.Count];

            for (int i = 0; i < _model.Instance.Meshes.Count; i++)
            {
                FileInfo fi = new FileInfo(_filename);
                // Directory prefix of the file plus mesh name. For example, "models/hero" with
                // mesh "Body" gives "models/Body".
                string materialName = _filename.Substring(0, _filename.Length - fi.Name.Length) + _model.Instance.Meshes[i].Name;

                RenderMaterial material = MaterialManager.Lookup(materialName);

                // Without a registered material, the first part's effect is wrapped and used for
                // the whole mesh.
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
                // Each mesh adds the cube around its bounding sphere. Center (0,1,0) with radius 1
                // adds (1,2,1) and (-1,0,-1).
                Vector3 bsRadius = new Vector3(_model.Instance.Meshes[i].BoundingSphere.Radius);
                Vector3 bsCenter = _model.Instance.Meshes[i].BoundingSphere.Center;
                objectBox.Extend(bsCenter + bsRadius);
                objectBox.Extend(bsCenter - bsRadius);
            }
            this._objectBox.Value = objectBox;

            // Flags the scene group to recompute its bounds from the new object box.
            SceneGroup.DirtyObjectBox = true;

            return true;
        }

        #endregion

        #endregion
    }
}
