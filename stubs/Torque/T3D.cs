// Stand-in for the Torque X 3D framework types (RenveBex.Torque.T3D) that the 3D samples use but do not
// define: the render, solid and 3D scene object interfaces, the free camera, the billboard component, the
// terrain, and the XSI animation runtime the XSI model component plays. It draws nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;

namespace RenveBex.Torque.T3D
{
    public interface IRenderable3D
    {
    }

    public interface ISolid3D
    {
    }

    /// <summary>
    /// An object of a 3D scene graph, found by its world box.
    /// </summary>
    public interface ISceneObject3D : ISceneObject, ISceneContainerObject
    {
        Box3F WorldBox { get; }
    }

    public class FreeCameraComponent : TorqueComponent
    {
        private float _fov = MathHelper.PiOver4;
        private float _farDistance = 1000.0f;

        public float FOV
        {
            get { return _fov; }
            set { _fov = value; }
        }

        public float FarDistance
        {
            get { return _farDistance; }
            set { _farDistance = value; }
        }
    }

    public class T3DBillboardRenderComponent : TorqueComponent
    {
        private float _height = 1.0f;

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            ((T3DBillboardRenderComponent)obj).Height = Height;
        }
    }

    public class XTerrainData
    {
        public float MaxDetailDistance;
    }

    public class XTerrain : TorqueObject
    {
        private XTerrainData _data = new XTerrainData();

        public XTerrainData Data
        {
            get { return _data; }
        }
    }

    /// <summary>
    /// One animation of an XSI model; PlayBack moves its time on.
    /// </summary>
    public class XSIAnimationContent
    {
        private Model _model;
        private TimeSpan _time;

        public Model Model
        {
            get { return _model; }
        }

        public TimeSpan Time
        {
            get { return _time; }
        }

        public void BindModelBones(Model model)
        {
            _model = model;
        }

        public void PlayBack(TimeSpan elapsed, float speed)
        {
            _time += TimeSpan.FromTicks((long)(elapsed.Ticks * speed));
        }
    }

    /// <summary>
    /// The XSI animation data an XSI model carries in its Tag.
    /// </summary>
    public class XSIAnimationData
    {
        private Dictionary<string, XSIAnimationContent> _runtimeAnimationContentDictionary = new Dictionary<string, XSIAnimationContent>();
        private Matrix[] _boneTransforms = new Matrix[0];

        public Dictionary<string, XSIAnimationContent> RuntimeAnimationContentDictionary
        {
            get { return _runtimeAnimationContentDictionary; }
        }

        public Matrix[] BoneTransforms
        {
            get { return _boneTransforms; }
        }

        public void ResolveBones(Model model)
        {
        }

        /// <summary>
        /// Takes the bone transforms of the current pose.
        /// </summary>
        public void ComputeBoneTransforms(Matrix[] transforms)
        {
            _boneTransforms = (Matrix[])transforms.Clone();
        }
    }
}
