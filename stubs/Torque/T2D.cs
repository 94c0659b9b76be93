// Stand-in for Torque X 2D scene objects (RenveBex.Torque.T2D): scene objects keep their position, size,
// layer and visibility (a named one shown or hidden prints a line on the screen stand-in, a clone with no
// name of its own under the name of the object it was first cloned from); the
// physics component moves its object by its velocity each tick; T2DShape3D holds a 3D shape in the 2D scene
// with this game's additions (Rotation2, MyRealX, MyHead/Feet/Hand positions, OnAnimationTrigger).
// Scenes are not loaded here, so a name looked up that nothing registered gets a T2DScenePlaceholder, which
// must take every cast the code makes on scene objects: that is why the sprite, particle effect and camera
// classes are stacked one on the other here.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.Lighting;
using RenveBex.Torque.Materials;
using RenveBex.Torque.Sim;
using RenveBex.Torque.TS;

namespace RenveBex.Torque.T2D
{
    public class T2DSceneObject : TorqueObject
    {
        private Vector2 _position;
        private Vector2 _size = new Vector2(10, 10);
        private int _layer;
        private bool _visible = true;
        private string _clonedFrom;

        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Vector2 Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public int Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                string name = string.IsNullOrEmpty(Name) ? _clonedFrom : Name;
                if (_visible != value && IsRegistered && !string.IsNullOrEmpty(name))
                    Screen.Print((value ? "show: " : "hide: ") + name);
                _visible = value;
            }
        }

        public T2DPhysicsComponent Physics
        {
            get { return Components.FindComponent<T2DPhysicsComponent>(); }
        }

        public void SetPosition(Vector2 position, bool resetInterpolation)
        {
            _position = position;
        }

        public void SetRotation(float rotation, bool resetInterpolation)
        {
        }

        /// <summary>
        /// A copy, not registered, with the same place, size, layer and visibility.
        /// </summary>
        public override TorqueObject Clone()
        {
            T2DSceneObject clone = (T2DSceneObject)base.Clone();
            clone._position = _position;
            clone._size = _size;
            clone._layer = _layer;
            clone._visible = _visible;
            clone._clonedFrom = _clonedFrom ?? Name;
            return clone;
        }
    }

    public class T2DStaticSprite : T2DSceneObject
    {
        private float _visibilityLevel = 1.0f;
        private RenderMaterial _material;

        public float VisibilityLevel
        {
            get { return _visibilityLevel; }
            set { _visibilityLevel = value; }
        }

        public RenderMaterial Material
        {
            get { return _material; }
            set { _material = value; }
        }

        public override TorqueObject Clone()
        {
            T2DStaticSprite clone = (T2DStaticSprite)base.Clone();
            clone._visibilityLevel = _visibilityLevel;
            clone._material = _material;
            return clone;
        }
    }

    public class T2DParticleEffect : T2DStaticSprite
    {
        public void PlayEffect(bool resetEmitters)
        {
        }

        public void StopEffect(bool killEffect)
        {
        }
    }

    public class T2DSceneCamera : T2DParticleEffect
    {
        public void Mount(T2DSceneObject mountee, string linkPoint, bool ownedByMountee)
        {
        }
    }

    /// <summary>A blank stand-in for an object a level-editor scene would hold; hidden, with a plain material.</summary>
    public class T2DScenePlaceholder : T2DSceneCamera
    {
        /// <summary>
        /// A blank object of a scene that is not here: hidden, and out of the view until the code places it.
        /// </summary>
        public T2DScenePlaceholder()
        {
            Visible = false;
            Position = new Vector2(-10000.0f, 0.0f);
            Material = new SimpleMaterial();
        }
    }

    public class T2DShape3D : T2DSceneObject
    {
        public delegate void OnAnimationTriggerDelegate(int channel);

        private Shape _shape;
        private Vector3 _shapeScale = new Vector3(1);
        private Vector3 _rotation2;
        private Dictionary<string, string> _threads = new Dictionary<string, string>();

        /// <summary>Called with the trigger number when a playing sequence crosses a trigger key.</summary>
        public OnAnimationTriggerDelegate OnAnimationTrigger;

        public Shape Shape
        {
            get { return _shape; }
            set { _shape = value; }
        }

        public Vector3 ShapeScale
        {
            get { return _shapeScale; }
            set { _shapeScale = value; }
        }

        /// <summary>Orientation of the model, as Euler angles in radians.</summary>
        public Vector3 Rotation2
        {
            get { return _rotation2; }
            set { _rotation2 = value; }
        }

        // World positions of the body as animated; a shape here has no node offsets, so they are the object's own.
        public float MyRealX { get { return Position.X; } }
        public float MyHeadX { get { return Position.X; } }
        public float MyHeadY { get { return Position.Y; } }
        public float MyFeetX { get { return Position.X; } }
        public float MyFeetY { get { return Position.Y; } }
        public float MyHandX { get { return Position.X; } }
        public float MyHandY { get { return Position.Y; } }

        public void AddThread(string threadName, string sequenceName, bool play)
        {
            _threads[threadName] = sequenceName;
        }

        public void SetSequence(string threadName, string sequenceName, float position)
        {
            _threads[threadName] = sequenceName;
        }

        /// <summary>The sequence the thread plays (null before one is set).</summary>
        public string GetSequence(string threadName)
        {
            string sequenceName;
            _threads.TryGetValue(threadName, out sequenceName);
            return sequenceName;
        }

        public void TransitionToSequence(string threadName, string sequenceName, float startPosition, float duration, bool continuePlay)
        {
            _threads[threadName] = sequenceName;
        }
    }

    public class T2DPhysicsComponent : TorqueComponent, ITickObject
    {
        private float _velocityX;
        private float _velocityY;

        public float VelocityX
        {
            get { return _velocityX; }
            set { _velocityX = value; }
        }

        public float VelocityY
        {
            get { return _velocityY; }
            set { _velocityY = value; }
        }

        protected internal override bool _OnRegister(TorqueObject owner)
        {
            ProcessList.Instance.AddTickCallback(owner, this);
            return true;
        }

        public void ProcessTick(Move move, float dt)
        {
            T2DSceneObject owner = Owner as T2DSceneObject;
            owner.Position = owner.Position + new Vector2(_velocityX, _velocityY) * dt;
        }

        public void InterpolateTick(float k)
        {
        }
    }

    public class T2DLightComponent : TorqueComponent
    {
        private bool _isEnabled;
        private List<Light> _lightList = new List<Light>();

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public List<Light> LightList
        {
            get { return _lightList; }
        }
    }
}
