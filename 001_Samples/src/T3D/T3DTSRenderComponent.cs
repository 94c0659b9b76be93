/*
 * Draws a shape loaded from a .dts file through its own ShapeInstance, and exposes the shape's
 * nodes and animation threads to the owning object's interface lookup. Setting ShapeName reads the
 * file and assigns Shape, which creates a new ShapeInstance and takes the object box from the
 * shape's bounds. Threads can be added once a shape exists; each one gets a name, an interface and
 * an auto-advance bit at the same index. At registration the component joins the per-frame
 * animation callbacks if any thread auto-advances, and UpdateAnimation then advances those
 * threads. Render animates the instance and draws it under the local transform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.TS;
using RenveBex.Torque.Util;
using RenveBex.Torque.SceneGraph;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using RenveBex.Torque.XNA;
using System.ComponentModel;

namespace RenveBex.Torque.T3D
{
    public class T3DTSRenderComponent : T3DRenderComponent, IAnimatedObject
    {
        protected string _shapeName;
        protected Shape _shape;
        protected ShapeInstance _shapeInstance;

        /// <summary>
        /// Parallel to _threadNames: index i in both lists refers to the same thread. Both lists
        /// are null until the first successful AddThread creates them.
        /// </summary>
        protected List<ValueInPlaceInterface<Thread>> _threadInterfaces;
        protected List<string> _threadNames;
        /// <summary>
        /// Bit i set means UpdateAnimation advances thread i; for example 5 (binary 101) advances
        /// threads 0 and 2.
        /// </summary>
        protected int _threadAutoAdvance;

        /// <summary>
        /// Skips rendering of any mesh in which its bit position within this int is set.
        /// </summary>
        protected int _hiddenMeshes;

        /// <summary>
        /// The <see cref="Shape"/> this render component is using.
        /// </summary>
        [TorqueCloneIgnore]
        [XmlIgnore]
        [Browsable(false)]
        public Shape Shape
        {
            get { return _shape; }
            set
            {
                _shape = value;
                // Every assignment builds a new instance, and the object box follows the new
                // shape's bounds.
                _shapeInstance = new ShapeInstance(_shape, true);
                _objectBox._value = _shape.Bounds;
            }
        }

        /// <summary>
        /// The name of the .dts shape this <see cref="T3DTSRenderComponent"/> is using.
        /// </summary>
        public string ShapeName
        {
            get { return _shapeName; }
            set
            {
                // Assigning the current name again returns here, so the file is not reloaded.
                if (_shapeName == value)
                    return;

                _shapeName = value;
                
				string dataPath = _shapeName;
				// The override is added in front only for paths that begin with data\ or data/;
				// for example data/shapes/a.dts becomes the override, a backslash, then
				// data/shapes/a.dts. Other paths are used as given.
				if (TorqueEngineComponent.Instance.DataPathOverride.Length > 0)
				{
					if (dataPath.StartsWith("data\\") || dataPath.StartsWith("data/"))
						dataPath = TorqueEngineComponent.Instance.DataPathOverride + "\\" + dataPath;
				}
            	if (File.Exists(dataPath))
                {
                    Stream stream = new FileStream(dataPath, FileMode.Open, FileAccess.Read);
                    ShapeReader reader = new ShapeReader();
                    Shape shape = reader.ReadShape(stream);
                    stream.Close();
                    // FilePath comes from the directory of _shapeName, not of dataPath, with the
                    // executable directory and its trailing backslash removed, so a shape under
                    // the executable's data\shapes folder records data\shapes.
                    FileInfo info = new FileInfo(_shapeName);
                    shape.FilePath = info.DirectoryName;
                    shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                    // Assigning through the property builds the ShapeInstance and sets the object
                    // box.
                    Shape = shape;
                }
                else
                {
                    // _shapeName has already been updated at this point, so the name changes even
                    // though Shape keeps its previous value.
                    Assert.Fatal(false, string.Format("Specified shape file not found: {0}", _shapeName));
                }
            }
        }

        /// <summary>
        /// The <see cref="ShapeInstance"/> this render component owns.
        /// </summary>
        [Browsable(false)]
        public ShapeInstance ShapeInstance
        {
            get { return _shapeInstance; }
        }

        /// <summary>
        /// Mask of all meshes hidden on this shape.
        /// </summary>
        public int HiddenMeshes
        {
            get { return _hiddenMeshes; }
            set { _hiddenMeshes = value; }
        }

        public override void Render(SceneRenderState sceneRenderState)
        {
            base.Render(sceneRenderState);
            if (_shapeInstance != null)
            {
                // The scale stays at one when there is no local transform.
                Vector3 scale = Vector3.One;
                if (_transform != null)
                {
                    // The push and the pop are both conditional on the same transform check, so
                    // the world stack is left as it was found for the next renderable.
                    sceneRenderState.World.Push();
                    sceneRenderState.World.MultiplyMatrixLocal(_transform.ObjectMatrix);
                    scale = _transform.Scale;
                }
                // Animating comes before detail selection and drawing, so the drawn pose matches
                // the current thread times.
                _shapeInstance.Animate();
                _shapeInstance.Render(_shapeInstance.SelectCurrentDetail(sceneRenderState),
                    0.0f, scale, sceneRenderState, _hiddenMeshes);
                if (_transform != null)
                {
                    sceneRenderState.World.Pop();
                }
            }
        }

        public virtual void UpdateAnimation(float dt)
        {
            // Returning early also keeps _threadInterfaces from being read while null, since bits
            // are set only after AddThread has created the lists.
            if (_threadAutoAdvance == 0)
                return;

            for (int i = 0; i < _threadInterfaces.Count; i++)
            {
                if ((_threadAutoAdvance & (1 << i)) != 0)
                    _threadInterfaces[i].Value.AdvanceTime(dt);
            }
        }

        public virtual void LoadSequence(string sequenceName)
        {
            if (_shape == null || sequenceName == null)
                return;

            // Opens the path exactly as given, without the data path override that ShapeName
            // applies.
            Stream stream = File.OpenRead(sequenceName);
            ShapeReader reader = new ShapeReader(_shape);
            // Replaces the _shape field directly rather than going through the Shape property, so
            // the existing ShapeInstance and object box are kept.
            _shape = reader.ImportSequence(stream);
            stream.Close();
        }

        public virtual Thread AddThread(string threadName, int sequenceIndex, bool autoAdvance)
        {
            // Creates the thread with no starting sequence, then assigns the index only when it is
            // within range.
            Thread thread = AddThread(threadName, null, autoAdvance);
            if(thread == null || sequenceIndex < 0 || sequenceIndex >= _shape.Sequences.Length)
                return thread;
            _shapeInstance.SetSequence(thread, sequenceIndex, 0);
            return thread;
        }

        public virtual Thread AddThread(string threadName, string startSequence, bool autoAdvance)
        {
            // Without a shape, an instance or a name, nothing is added and the lists stay as they
            // were.
            if (_shape == null || _shapeInstance == null || threadName == null)
                return null;

            if (_threadNames == null)
                _threadNames = new List<string>();
            if (_threadInterfaces == null)
                _threadInterfaces = new List<ValueInPlaceInterface<Thread>>();

            // The name, the thread and its interface are appended together, which keeps the three
            // indices aligned.
            _threadNames.Add(threadName);
            Thread thread = _shapeInstance.AddThread();
            _threadInterfaces.Add(new ValueInPlaceInterface<Thread>(thread));

            if (startSequence != null)
            {
                int idx = _shape.FindSequence(startSequence);
                // A name the shape does not contain gives a negative index, and the thread is
                // returned with no sequence set.
                if (idx >= 0)
                    _shapeInstance.SetSequence(thread, idx, 0);
            }

            if (autoAdvance)
                _threadAutoAdvance |= 1 << (_threadNames.Count - 1);

            return thread;
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DTSRenderComponent rc = (T3DTSRenderComponent)obj;
            // This method copies only the name; assigning it to the copy loads the file again,
            // giving the copy its own Shape and ShapeInstance. Threads and the hidden-mesh mask
            // are not copied here.
            rc.ShapeName = ShapeName;
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // This checks only threads already auto-advancing at registration; threads added later
            // with auto-advance do not trigger it from here.
            if (_threadAutoAdvance != 0)
                ProcessList.Instance.AddAnimationCallback(owner, this);

            return true;
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            Owner.RegisterCachedInterface("transform3D", null, this, null);
            Owner.RegisterCachedInterface("tsanimation", null, this, null);
            Owner.RegisterCachedInterface("render", null, this, null);
            // Bounds are exposed only for a non-empty scene client name, and they share the
            // _objectBox instance itself.
            if (SceneClientName != null && SceneClientName != String.Empty)
                Owner.RegisterCachedInterface("bounds", SceneClientName, this, _objectBox);
        }

        protected override void _GetInterfaces(PatternMatch typeMatch,
            PatternMatch nameMatch, List<TorqueInterface> list)
        {
            // handle extracting transforms
            if (typeMatch.TestMatch("transform3D"))
            {
                // An exact name looks up one node; if no node has that name, nothing is added.
                if (nameMatch.HasWildcard == false)
                {
                    // specific name, either register the node only if found
                    int index = _shape.FindNode(nameMatch.Pattern);
                    if (index >= 0)
                    {
                        ValueInPlaceInterface<Transform3D> inf = new ValueInPlaceInterface<Transform3D>();
                        // Every request builds a new node transform interface that wraps the
                        // instance and node index, parented to the scene group's transform when
                        // one exists.
                        inf._value = new TSTransform3D(_shapeInstance, index);
                        T3DSceneComponent sceneGroup = SceneGroup;
                        if (sceneGroup != null)
                            inf._value.ParentTransform = sceneGroup.Transform3D;
                        list.Add(Owner.RegisterInterface(this, inf));
                    }
                }
                else
                {
                    // multi-connect, check each node name
                    for (int i = 0; i < _shape.Nodes.Length; i++)
                    {
                        // The node name is found through its index into the shape's name table,
                        // then tested against the wildcard pattern.
                        string nodeName = _shape.Names[_shape.Nodes[i].NameIndex];
                        if (nameMatch.TestMatch(nodeName))
                        {
                            ValueInPlaceInterface<Transform3D> inf = new ValueInPlaceInterface<Transform3D>();
                            inf._value = new TSTransform3D(_shapeInstance, i);
                            T3DSceneComponent sceneGroup = SceneGroup;
                            if (sceneGroup != null)
                                inf._value.ParentTransform = sceneGroup.Transform3D;
                            list.Add(Owner.RegisterInterface(this, inf));
                        }
                    }
                }
            }

            // double-test to preserve order between transforms and threads in candidateList
            if (typeMatch.TestMatch("tsanimation"))
            {
                if (_threadNames != null && _threadInterfaces != null)
                {
                    for (int i = 0; i < _threadNames.Count; i++)
                    {
                        if (nameMatch.TestMatch(_threadNames[i])
                            && _threadInterfaces[i] != null && _threadInterfaces[i]._value != null)
                        {
                            // A thread interface is registered on its first match only; later
                            // lookups return the same object.
                            if (_threadInterfaces[i].Owner == null)
                                Owner.RegisterInterface(this, _threadInterfaces[i]);
                            list.Add(_threadInterfaces[i]);
                        }
                    }
                }
            }

            // Render is matched against SceneGroupName, and a new wrapper is registered on every
            // matching request.
            if (typeMatch.TestMatch("render") && nameMatch.TestMatch(SceneGroupName))
            {
                TorqueInterfaceWrap<IRenderable3D> wrap = new TorqueInterfaceWrap<IRenderable3D>();
                Owner.RegisterInterface(this, wrap);
                list.Add(wrap);
            }

            // The base runs last, so this component's interfaces come before the base class's in
            // the list.
            base._GetInterfaces(typeMatch, nameMatch, list);
        }
    }
}
