/*
 * Attaches its owner to a scene group component on the same owner, found by name, and exposes
 * itself as a "sceneClient" interface under its own name. The group keeps its clients in a singly
 * linked list through NextSceneClient. Setting SceneGroupName detaches from any current group and
 * looks up the new one. That lookup happens only once an owner exists, so registration applies the
 * stored name again. Unregistering removes the client from its group and clears its link.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenveBex.Torque.Core;
using RenveBex.Torque.Util;
using RenveBex.Torque.RenderManager;
using System.ComponentModel;

namespace RenveBex.Torque.T3D
{
    public class T3DSceneClient : TorqueComponent
    {
        private string _sceneGroupName = String.Empty;
        private string _sceneClientName = String.Empty;
        private T3DSceneClient _nextClient;
        private T3DSceneComponent _sceneGroup;


        /// <summary>
        /// For use by the scene group to get the next secen client in the linked list
        /// </summary>
        [TorqueCloneIgnore]
        [XmlIgnore]
        [Browsable(false)]
        public T3DSceneClient NextSceneClient
        {
            get { return _nextClient; }
            internal set { _nextClient = value; }
        }

        /// <summary>
        /// The scene group this client is part of
        /// </summary>
        [Browsable(false)]
        public T3DSceneComponent SceneGroup
        {
            get { return _sceneGroup; }
        }

        public string SceneGroupName
        {
            get { return _sceneGroupName; }
            set
            {
                // The name is stored before the Owner check, so a name set before registration is
                // kept and applied in _OnRegister.
                _sceneGroupName = value;
                if (Owner != null)
                {
                    if (_sceneGroup != null)
                    {
                        _sceneGroup.RemoveClientObject(this);
                    }
                    _sceneGroup = null;
                    // If no "sceneComponent" interface matches the name, _sceneGroup stays null
                    // and the client is left detached.
                    TorqueInterfaceWrap<T3DSceneComponent> sceneGroup = Owner.Components
                        .GetInterface<TorqueInterfaceWrap<T3DSceneComponent>>("sceneComponent",
                        _sceneGroupName);
                    if (sceneGroup != null)
                    {
                        _sceneGroup = sceneGroup.Wrap;
                        _sceneGroup.AddSceneClient(this);
                    }
                }
            }
        }

        public string SceneClientName
        {
            get { return _sceneClientName; }
            set { _sceneClientName = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DSceneClient tc = (T3DSceneClient)obj;
            tc.SceneClientName = SceneClientName;
            // This goes through the setter, so an unregistered copy only stores the name; the
            // lookup happens when the copy registers.
            tc.SceneGroupName = SceneGroupName;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // Assigning the field back to the property runs the setter's lookup now that Owner is
            // set.
            SceneGroupName = _sceneGroupName;

            // For example, a name of "none" skips the fallback and registers with no group. Any
            // other name that found no group falls back to the first T3DSceneComponent on the
            // owner and uses that component's SceneGroup as the name.
            if (_sceneGroupName != null && _sceneGroupName != "none" && _sceneGroup == null)
            {
                T3DSceneComponent parentGroup = Owner.Components.FindComponent<T3DSceneComponent>();
                if (parentGroup != null)
                    SceneGroupName = parentGroup.SceneGroup;

                // If the fallback also finds no group, registration fails.
                if (_sceneGroup == null)
                    return false;
            }

            return true;
        }

        protected override void _OnUnregister()
        {
            if (_sceneGroup != null)
            {
                // disassociate from group and reset link list pointer

                _sceneGroup.RemoveClientObject(this);
                _sceneGroup = null;
            }
            // The link is cleared even when no group was attached, so a stale pointer is not kept
            // after unregistering.
            _nextClient = null;

            base._OnUnregister();
        }


        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            owner.RegisterCachedInterface("sceneClient", null, this, null);
        }

        protected override void _GetInterfaces(PatternMatch typeMatch,
            PatternMatch nameMatch, List<TorqueInterface> list)
        {
            base._GetInterfaces(typeMatch, nameMatch, list);
            // The interface is added only when the type pattern matches "sceneClient" and the name
            // pattern matches SceneClientName.
            if (typeMatch.TestMatch("sceneClient") && nameMatch.TestMatch(_sceneClientName))
                list.Add(Owner.RegisterInterface(this, new TorqueInterfaceWrap<T3DSceneClient>()));
        }
    }
}
