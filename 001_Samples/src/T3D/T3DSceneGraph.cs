/*
 * 3D scene graph that keeps ISceneObject3D objects in a binned T3DSceneContainer and renders what
 * a container query finds each frame. Adding and updating both re-bin an object through
 * CheckSceneObjectBins, while removal drops it from the container. Rendering builds a frustum from
 * the camera and queries the container with the frustum's bounds, or with a very large fixed box
 * when reflections are on. Each result is then culled against the frustum before Render is called.
 * HasReflections is copied into the scene render state during setup and also turns off per-object
 * culling.
 */
using System.ComponentModel;

using Microsoft.Xna.Framework;

using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.GFX;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;

namespace RenveBex.Torque.T3D
{
    public class T3DSceneGraph : BaseSceneGraph
    {
        public T3DSceneGraph()
        {
            _container = new T3DSceneContainer(this);
            _camera = null;
        }

        public T3DSceneGraph(float binSize, uint binCount)
        {
            _container = new T3DSceneContainer(this, binSize, binCount);
            _camera = null;
        }

        #region Overloaded SceneGraph Methods

        [Browsable(false)]
        public override SceneContainer Container
        {
            get { return _container; }
            // The setter casts to T3DSceneContainer, so any other container type throws
            // InvalidCastException. It also points the new container back at this graph.
            set { _container = (T3DSceneContainer)value; _container.SceneGraph = this; }
        }

        public bool HasReflections
        {
            get { return _hasReflections; }
            set { _hasReflections = value; }
        }

        public override void AddObject(ISceneObject obj)
        {
            Assert.Fatal(obj is ISceneObject3D, "T3DSceneGraph.AddObject - Only ISceneContainerObject objects can be added to this SceneGraph");

            ISceneObject3D containerObj = (ISceneObject3D)obj;
            _container.CheckSceneObjectBins(containerObj);
        }

        public override void RemoveObject(ISceneObject obj)
        {
            Assert.Fatal(obj is ISceneObject3D, "T3DSceneGraph.RemoveObject - Only ISceneContainerObject objects can be removed from this SceneGraph");

            ISceneObject3D containerObj = (ISceneObject3D)obj;
            _container.RemoveSceneObject(containerObj);
        }

        public override void UpdateObject(ISceneObject obj)
        {
            Assert.Fatal(obj is ISceneObject3D, "T3DSceneGraph.UpdateObject - Only ISceneContainerObject objects can be removed from this SceneGraph");

            ISceneObject3D containerObj = (ISceneObject3D)obj;
            // Disposed objects are skipped so they are not put back into bins.
            if (containerObj.IsDisposed)
                return;

            _container.CheckSceneObjectBins(containerObj);
        }

        #endregion

        #region ISceneContainerQueryHandler

        public void OnObjectFound(ISceneContainerObject obj)
        {
            // The query appends each hit here because _RenderObjects passes _containerQueryResults
            // as the query's result list.
            _containerQueryResults.Add(obj as ISceneObject3D);
            return;
        }

        #endregion

        #region Protected/Internal Members

        /// <summary>
        /// Empty, so results render in the order the container query returned them.
        /// </summary>
        protected void _SortObjects()
        {
        }

        protected override void _SetupSceneState(GFXDevice gfx)
        {
            base._SetupSceneState(gfx);
            _srs.HasReflections = _hasReflections;
        }

        protected override void _SetupProjection(GFXDevice gfx, float aspectRatio)
        {
            // The near plane is fixed at 0.1, and the far plane and field of view come from the
            // camera, so _camera has to be set before rendering.
            _srs.Projection = gfx.SetFrustum(_camera.FOV, aspectRatio, 0.1f, _camera.FarDistance);
        }

        protected override void _RenderObjects(TorqueObjectType renderMask, float aspectRatio)
        {
            GFXVideoMode mode = GFXDevice.Instance.CurrentVideoMode;

            // Setup the Frustum.
            Matrix view = _srs.View;
            // The view matrix is inverted before it is passed to SetFrustum, which uses the same
            // 0.1 near plane as the projection.
            view = Matrix.Invert(view);
            _frustum.SetFrustum(0.1f, _camera.FarDistance, _camera.FOV, aspectRatio, view);
            _srs.Frustum = _frustum;

            // Setup the query data.
            _queryData.WorldBox = _hasReflections ? new Box3F(-100000, -100000, -100000, 100000, 100000, 100000) : _frustum.Bounds;
            _queryData.ObjectTypes = renderMask;
            _queryData.IgnoreObject = null;
            _queryData.IgnoreObjects = null;
            _queryData.FindInvisible = false;
            _queryData.ResultList = _containerQueryResults;
            // The list is reused every frame, so it is cleared before FindObjects fills it again.
            _containerQueryResults.Clear();

            // Do query.
            _container.FindObjects(_queryData);

            // Sort objects for rendering.
            _SortObjects();

            // Render Objects.
            for (int i = 0; i < _containerQueryResults.Count; i++)
            {
                ISceneObject3D obj3D = _containerQueryResults[i] as ISceneObject3D;
                // Culling happens only without reflections; with reflections every queried object
                // is rendered.
                if (obj3D != null && !_hasReflections)
                {
                    Box3F objBox = obj3D.WorldBox;
                    // The radius is half the box diagonal; for example, a box from (0,0,0) to
                    // (2,2,1) has diagonal 3 and radius 1.5.
                    float radius = 0.5f * (objBox.Max - objBox.Min).Length();
                    if (!_frustum.Intersects(objBox, Matrix.Identity, radius))
                        continue;
                }
                _containerQueryResults[i].Render(_srs);
            }
        }

        /// <summary>
        /// Flag for controlling extended state
        /// </summary>
        private bool _hasReflections;

        /// <summary>
        /// Holds the typed container, which the Container property exposes as a plain
        /// SceneContainer.
        /// </summary>
        internal T3DSceneContainer _container;

        private T3DSceneContainerQueryData _queryData = new T3DSceneContainerQueryData();
        private Frustum _frustum = new Frustum();
        #endregion
    }

}
