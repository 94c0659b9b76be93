using System.Collections.Generic;

using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// What a query of a T3DSceneContainer looks for, and where it puts what it finds.
    /// </summary>
    public class T3DSceneContainerQueryData
    {
        /// <summary>
        /// Overlap test: boxes that only touch still count as found.
        /// </summary>
        public Box3F WorldBox;
        public TorqueObjectType ObjectTypes;
        /// <summary>
        /// Compared by reference only.
        /// </summary>
        public TorqueObject IgnoreObject;
        public List<ISceneObject> IgnoreObjects;
        public bool FindInvisible;
        /// <summary>
        /// Must be non-null. Results are appended, never cleared here.
        /// </summary>
        public List<ISceneContainerObject> ResultList;
    }

    /// <summary>
    /// The objects of a 3D scene graph, kept in one list.
    /// </summary>
    public class T3DSceneContainer : SceneContainer
    {
        private BaseSceneGraph _sceneGraph;
        /// <summary>
        /// Objects sit in one flat list, and every query scans all of them. Each object's current
        /// WorldBox is read at query time, so moving an object needs no re-filing.
        /// </summary>
        private List<ISceneObject3D> _objects = new List<ISceneObject3D>();

        public T3DSceneContainer(T3DSceneGraph sceneGraph)
        {
            _sceneGraph = sceneGraph;
        }

        public T3DSceneContainer(T3DSceneGraph sceneGraph, float binSize, uint binCount)
            : this(sceneGraph)
        {
        }

        public BaseSceneGraph SceneGraph
        {
            get { return _sceneGraph; }
            set { _sceneGraph = value; }
        }

        /// <summary>
        /// Adds the object, or keeps it if it is already held; its box is read at each query.
        /// </summary>
        public void CheckSceneObjectBins(ISceneObject3D obj)
        {
            // UpdateObject calls this for every update, so the Contains check keeps an object from
            // being listed twice.
            if (!_objects.Contains(obj))
                _objects.Add(obj);
        }

        public void RemoveSceneObject(ISceneObject3D obj)
        {
            _objects.Remove(obj);
        }

        /// <summary>
        /// Adds to the result list the objects of a matching type whose world box overlaps the query's,
        /// skipping the ignored objects and, unless asked for, the invisible ones.
        /// </summary>
        public void FindObjects(T3DSceneContainerQueryData query)
        {
            for (int i = 0; i < _objects.Count; i++)
            {
                ISceneObject3D obj = _objects[i];
                // An object is compared by reference both with IgnoreObject and with the
                // IgnoreObjects list.
                if (obj == (object)query.IgnoreObject || (query.IgnoreObjects != null && query.IgnoreObjects.Contains(obj)))
                    continue;
                // An object passes the type filter only if its ObjectType tests true against the
                // query's ObjectTypes.
                if ((!query.FindInvisible && !obj.Visible) || !obj.ObjectType.Test(query.ObjectTypes))
                    continue;

                Box3F box = obj.WorldBox;
                // Separating-axis test on all three axes. For example, boxes [0,1] and [1,2] on X
                // are not rejected.
                if (box.Min.X > query.WorldBox.Max.X || box.Min.Y > query.WorldBox.Max.Y || box.Min.Z > query.WorldBox.Max.Z
                    || box.Max.X < query.WorldBox.Min.X || box.Max.Y < query.WorldBox.Min.Y || box.Max.Z < query.WorldBox.Min.Z)
                    continue;

                query.ResultList.Add(obj);
            }
        }
    }
}
