/*
 * Holds the position and rotation of one scene group, along with a singly linked list of the scene
 * clients that share them. Setting Position or Rotation rebuilds the local matrix and marks the
 * world box dirty. Adding or removing a client also marks it dirty, and the next WorldBox read
 * merges the world boxes of the solid clients. On registration the component caches itself on its
 * owner as "sceneComponent" under the group name it has at that moment, so the name must be set
 * before then.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.TS;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// The scene group of an object: its position and rotation, and the scene clients that share them.
    /// </summary>
    public class T3DSceneComponent : TorqueComponent
    {
        private string _sceneGroup = String.Empty;
        private T3DSceneClient _firstClient;
        private Vector3 _position;
        /// <summary>
        /// Starts as Identity because a default quaternion is all zeros and would give a degenerate
        /// rotation matrix.
        /// </summary>
        private Quaternion _rotation = Quaternion.Identity;
        private Transform3D _transform = new Transform3DInPlace();
        private Box3F _worldBox;
        /// <summary>
        /// Starts true so that the first WorldBox read gathers the box.
        /// </summary>
        private bool _dirtyObjectBox = true;

        public string SceneGroup
        {
            get { return _sceneGroup; }
            set { _sceneGroup = value; }
        }

        public Vector3 Position
        {
            get { return _position; }
            set
            {
                _position = value;
                _UpdateTransform();
            }
        }

        public Quaternion Rotation
        {
            get { return _rotation; }
            set
            {
                _rotation = value;
                _UpdateTransform();
            }
        }

        public Transform3D Transform3D
        {
            get { return _transform; }
        }

        public Matrix Transform
        {
            get { return _transform.WorldMatrix; }
        }

        /// <summary>
        /// Set when a client's box or transform changed; the world box is then gathered again.
        /// </summary>
        public bool DirtyObjectBox
        {
            get { return _dirtyObjectBox; }
            set { _dirtyObjectBox = value; }
        }

        /// <summary>
        /// The box holding the world boxes of the solid clients, or the position when there are none.
        /// </summary>
        public Box3F WorldBox
        {
            get
            {
                if (_dirtyObjectBox)
                {
                    // With no solid clients, the box stays a single point at the position.
                    _worldBox = new Box3F(_position, _position);
                    bool first = true;
                    for (T3DSceneClient client = _firstClient; client != null; client = client.NextSceneClient)
                    {
                        T3DSolidSceneClient solid = client as T3DSolidSceneClient;
                        if (solid == null)
                            continue;
                        Box3F box = solid.WorldBox;
                        // The first solid box replaces that point, so the position is no longer
                        // included once any solid client exists. For example, boxes
                        // (-1,-1,0)-(1,1,2) and (2,0,0)-(3,1,1) give (-1,-1,0)-(3,1,2).
                        if (first)
                            _worldBox = box;
                        _worldBox.Extend(box.Min);
                        _worldBox.Extend(box.Max);
                        first = false;
                    }
                    _dirtyObjectBox = false;
                }
                return _worldBox;
            }
        }

        public void AddSceneClient(T3DSceneClient client)
        {
            // The client is pushed at the head, so the walk in WorldBox sees the newest client
            // first. A client already in the list must not be added again.
            client.NextSceneClient = _firstClient;
            _firstClient = client;
            _dirtyObjectBox = true;
        }

        public void RemoveClientObject(T3DSceneClient client)
        {
            if (_firstClient == client)
            {
                _firstClient = client.NextSceneClient;
            }
            else
            {
                // If the client is not in the list, this walk changes nothing, but the client's
                // link is still cleared and the box is still marked dirty.
                for (T3DSceneClient prev = _firstClient; prev != null; prev = prev.NextSceneClient)
                {
                    if (prev.NextSceneClient == client)
                    {
                        prev.NextSceneClient = client.NextSceneClient;
                        break;
                    }
                }
            }
            client.NextSceneClient = null;
            _dirtyObjectBox = true;
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            // The cast throws if the target is not a T3DSceneComponent. Copying through the
            // properties rebuilds the target's transform.
            T3DSceneComponent sc = (T3DSceneComponent)obj;
            sc.SceneGroup = SceneGroup;
            sc.Position = Position;
            sc.Rotation = Rotation;
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            owner.RegisterCachedInterface("sceneComponent", _sceneGroup, this, new TorqueInterfaceWrap<T3DSceneComponent>());
        }

        private void _UpdateTransform()
        {
            // XNA multiplies row vectors, so a point is rotated first and then translated. The
            // translation ends up in the matrix's fourth row.
            _transform.LocalMatrix = Matrix.CreateFromQuaternion(_rotation) * Matrix.CreateTranslation(_position);
            _dirtyObjectBox = true;
        }
    }
}
