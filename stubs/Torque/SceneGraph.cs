// Stand-in for the scene graph of the Torque X engine (RenveBex.Torque.SceneGraph): the per-frame render state and
// its world matrix stack, the scene graph base with its render loop, scene objects, containers and the view
// frustum, with only the members this code base calls. It draws nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.MathUtil;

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

        public void LoadMatrix(Matrix mat)
        {
            _top = mat;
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

        public BaseSceneGraph SceneGraph;
        public Vector3 CameraPosition;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;
        public Frustum Frustum;
        public bool HasReflections;
    }

    public interface ISceneObject
    {
        TorqueObjectType ObjectType { get; }
        bool IsDisposed { get; }
    }

    /// <summary>
    /// What a scene container holds and hands back from a query.
    /// </summary>
    public interface ISceneContainerObject
    {
        bool Visible { get; }
        void Render(SceneRenderState srs);
    }

    /// <summary>
    /// Bookkeeping of a container about one object.
    /// </summary>
    public class SceneContainerData
    {
    }

    public abstract class SceneContainer
    {
    }

    /// <summary>
    /// A camera the scene graph renders from: its field of view, far distance and camera-to-world transform.
    /// </summary>
    public interface ISceneCamera
    {
        float FOV { get; }
        float FarDistance { get; }
        Matrix Transform { get; }
    }

    /// <summary>
    /// Base of the scene graphs: Render sets up the render state from the camera, then the projection, then
    /// renders the objects.
    /// </summary>
    public abstract class BaseSceneGraph : TorqueObject
    {
        protected SceneRenderState _srs;
        protected ISceneCamera _camera;
        protected List<ISceneContainerObject> _containerQueryResults = new List<ISceneContainerObject>();
        private bool _doZPass;

        public abstract SceneContainer Container { get; set; }

        public bool DoZPass
        {
            get { return _doZPass; }
        }

        public virtual void AddObject(ISceneObject obj)
        {
        }

        public virtual void RemoveObject(ISceneObject obj)
        {
        }

        public virtual void UpdateObject(ISceneObject obj)
        {
        }

        public void Render(ISceneCamera camera, float aspectRatio, TorqueObjectType renderMask)
        {
            _camera = camera;
            _SetupSceneState(GFXDevice.Instance);
            _SetupProjection(GFXDevice.Instance, aspectRatio);
            _RenderObjects(renderMask, aspectRatio);
        }

        protected virtual void _SetupSceneState(GFXDevice gfx)
        {
            _srs = new SceneRenderState();
            _srs.Gfx = gfx;
            _srs.SceneGraph = this;
            _srs.View = Matrix.Invert(_camera.Transform);
            _srs.CameraPosition = _camera.Transform.Translation;
        }

        protected virtual void _SetupProjection(GFXDevice gfx, float aspectRatio)
        {
        }

        protected virtual void _RenderObjects(TorqueObjectType renderMask, float aspectRatio)
        {
        }
    }

    /// <summary>
    /// The view volume of a camera looking along its Y axis, Z up, with the field of view across X.
    /// </summary>
    public class Frustum
    {
        private Plane[] _planes = new Plane[6];
        private Box3F _bounds;

        public Box3F Bounds
        {
            get { return _bounds; }
        }

        public void SetFrustum(float nearDist, float farDist, float fov, float aspectRatio, Matrix camToWorld)
        {
            Vector3[] corners = new Vector3[8];
            Vector3 center = Vector3.Zero;
            for (int i = 0; i < 8; i++)
            {
                float dist = (i & 4) != 0 ? farDist : nearDist;
                float halfWidth = dist * (float)Math.Tan(fov * 0.5f);
                float halfHeight = halfWidth / aspectRatio;
                corners[i] = Vector3.Transform(new Vector3((i & 1) != 0 ? halfWidth : -halfWidth, dist, (i & 2) != 0 ? halfHeight : -halfHeight), camToWorld);
                center += corners[i] / 8.0f;
            }

            _bounds = new Box3F(corners[0], corners[0]);
            for (int i = 1; i < 8; i++)
                _bounds.Extend(corners[i]);

            // near, far, left, right, bottom, top; each turned to face the inside
            int[,] faces = { { 0, 1, 2 }, { 4, 5, 6 }, { 0, 2, 4 }, { 1, 3, 5 }, { 0, 1, 4 }, { 2, 3, 6 } };
            for (int i = 0; i < 6; i++)
            {
                Plane plane = new Plane(corners[faces[i, 0]], corners[faces[i, 1]], corners[faces[i, 2]]);
                if (plane.DotCoordinate(center) < 0.0f)
                    plane = new Plane(-plane.Normal, -plane.D);
                _planes[i] = plane;
            }
        }

        /// <summary>
        /// Whether the sphere of the radius round the centre of the transformed box reaches into the frustum.
        /// </summary>
        public bool Intersects(Box3F box, Matrix transform, float radius)
        {
            Vector3 center = Vector3.Transform((box.Min + box.Max) * 0.5f, transform);
            for (int i = 0; i < 6; i++)
            {
                if (_planes[i].DotCoordinate(center) < -radius)
                    return false;
            }
            return true;
        }
    }
}
