/*
 * A scene client with a bounding box in object space and an optional local transform. The world
 * box is the object box moved by the effective world matrix. That matrix comes from the local
 * transform when one is set, otherwise from the scene group's transform, otherwise identity.
 * Assigning a transform makes this client its dirty listener, so changes to the transform mark the
 * scene group's bounds dirty. Cloning copies the object box and, when there is a local transform,
 * a matching new one.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.TS;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using System.ComponentModel;

namespace RenveBex.Torque.T3D
{
    public class T3DSolidSceneClient : T3DSceneClient, ISolid3D, Transform3D.IDirtyListener
    {
        /// <summary>
        /// Wrapped so subclasses can expose it as a shared bounds interface; ObjectBox and WorldBox
        /// use its _value directly.
        /// </summary>
        protected ValueInPlaceInterface<Box3F> _objectBox = new ValueInPlaceInterface<Box3F>();
        protected Transform3D _transform;

        [TorqueCloneIgnore]
        [XmlIgnore]
        [Browsable(false)]
        public Box3F ObjectBox
        {
            get { return _objectBox._value; }
            set { _objectBox._value = value; }
        }

        [Browsable(false)]
        public Box3F WorldBox
        {
            get
            {
                // Copied to a local because Box3F.Transform takes the matrix by ref and a property
                // cannot be passed that way.
                Matrix mat = Transform;
                return Box3F.Transform(ref _objectBox._value, ref mat);
            }
        }

        [Browsable(false)]
        public Matrix Transform
        {
            get
            {
                if (_transform != null)
                    return _transform.WorldMatrix;
                if (SceneGroup != null)
                    return SceneGroup.Transform3D.WorldMatrix;
                return Matrix.Identity;
            }
        }

        [Browsable(false)]
        [TorqueCloneIgnore]
        [XmlIgnore]
        public Transform3D Transform3D
        {
            get { return _transform; }
            internal set
            {
                // Unhooks the old transform first, so it stops notifying this client once
                // replaced.
                if (_transform != null)
                    _transform.DirtyListener = null;
                _transform = value;
                _transform.DirtyListener = this;
                // Flags the bounds dirty right away, since the world matrix may have changed with
                // the new transform.
                OnTransformDirty();
            }
        }

        #region Transform3D.IDirtyListener Members

        public void OnTransformDirty()
        {
            // Without a scene group there is nothing to flag, so transform changes are ignored.
            if (SceneGroup != null)
                SceneGroup.DirtyObjectBox = true;
        }

        #endregion

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DSolidSceneClient tsc = (T3DSolidSceneClient)obj;
            tsc._objectBox._value = _objectBox._value;

            // if we have a local transform3d, make sure the copy has one as well
            if (Transform3D != null)
            {
                // The copy gets a fresh in-place transform carrying only the local matrix, not a
                // shared instance, so the two move independently.
                tsc.Transform3D = new TS.Transform3DInPlace();
                tsc.Transform3D.LocalMatrix = Transform3D.LocalMatrix;
            }
        }
    }
}
