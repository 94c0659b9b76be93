using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using RenveBex.Torque.TS;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class animates a TSThread found on a 3D model.
    /// </summary>
    public class TSAnimation : Animation
    {
        /// <summary>
        /// Name of sequence to play.
        /// </summary>
        private string _sequenceName;

        /// <summary>
        /// Filename of sequence to play.
        /// </summary>
        private string _sequenceFilename;

        /// <summary>
        /// Name of the thread to animate.
        /// </summary>
        private string _threadName;

        /// <summary>
        /// Id of the animation sequence to play.
        /// </summary>
        private int _sequenceId = -1;

        /// <summary>
        /// TSThread to animate.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// Returns the Id of the animation sequence to play.
        /// </summary>
        public int SequenceId
        {
            get { return _sequenceId; }
        }
        /// <summary>
        /// Get the filename of the sequence to play.
        /// </summary>
        public string SequenceFilename
        {
            get { return _sequenceFilename; }
            set { _sequenceFilename = value; }
        }
        /// <summary>
        /// Get the name of the sequence to play.
        /// </summary>
        public string SequenceName
        {
            get { return _sequenceName; }
            set { _sequenceName = value; }
        }
        /// <summary>
        /// Get the name of the thread to animate.
        /// </summary>
        public string ThreadName
        {
            get { return _threadName; }
            set { _threadName = value; }
        }
        /// <summary>
        /// Get the thread to animate.
        /// </summary>
        public Thread Thread
        {
            get { return _thread; }
        }


        /// <summary>
        /// Returns true if this animation is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (!base.IsValid) return false;
                if (_thread == null) return false;
                return true;
            }
        }

        /// <summary>
        /// Needs a "render" interface under the manager's scene group that wraps a
        /// T3DTSRenderComponent. A sequence filename takes precedence over a sequence name, and a
        /// freshly loaded sequence is taken to be the last one in the shape. With neither set, the
        /// id keeps its previous value (-1 on a new instance) and setup fails.
        /// </summary>
        public override bool Setup(T3DAnimationComponent manager)
        {
            if (!base.Setup(manager)) return false;

            TorqueInterfaceWrap<IRenderable3D> data = manager.Owner.Components.GetInterface<TorqueInterfaceWrap<IRenderable3D>>("render", manager.SceneGroupName);
            if (data == null ||
                data.Wrap == null ||
                !(data.Wrap is T3DTSRenderComponent))
                return false;
            T3DTSRenderComponent render = data.Wrap as T3DTSRenderComponent;
            if (!string.IsNullOrEmpty(_sequenceFilename))
            {
                render.LoadSequence(_sequenceFilename);
                _sequenceId = render.Shape.Sequences.Length - 1;
            }
            else if (!string.IsNullOrEmpty(_sequenceName))
            {
                _sequenceId = render.Shape.FindSequence(_sequenceName);
            }
            if (_sequenceId < 0)
                return false;

            // A thread already exposed under this name is shared between animations. Otherwise a
            // new auto-advancing thread is added.
            ValueInPlaceInterface<Thread> threadInterface = manager.Owner.Components.GetInterface<ValueInPlaceInterface<Thread>>("tsanimation", _threadName);
            if (threadInterface == null)
            {
                _thread = render.AddThread(_threadName, _sequenceId, true);
            }
            else
            {
                _thread = threadInterface.Value;
            }
            if (_thread == null) return false;

            return true;
        }

        /// Plays the animation
        public override void Play()
        {
            Assert.Fatal(_thread != null, "TSAnimation.Play - Invalid thread!");
            Assert.Fatal(_sequenceId >= 0, "TSAnimation.Play - Invalid sequence!");
            // The animation's TimeScale is set on the thread before the thread switches to this
            // sequence.
            _thread.TimeScale = TimeScale;
            _thread.ShapeInstance.TransitionToSequence(_thread, _sequenceId, 0.0f, 0.1f, true);
        }

        /// Pauses the animation
        public override void Pause()
        {
            Assert.Fatal(_thread != null, "TSAnimation.Play - Invalid thread!");
            Assert.Fatal(_sequenceId >= 0, "TSAnimation.Play - Invalid sequence!");
            // Pause keeps the position, whereas Stop also rewinds it to 0.
            _thread.TimeScale = 0.0f;
        }

        /// Stops the animation
        public override void Stop()
        {
            Assert.Fatal(_thread != null, "TSAnimation.Play - Invalid thread!");
            Assert.Fatal(_sequenceId >= 0, "TSAnimation.Play - Invalid sequence!");
            _thread.TimeScale = 0.0f;
            _thread.Position = 0.0f;
        }

        public override void SetPosition(float pos)
        {
            Assert.Fatal(_thread != null, "TSAnimation.Play - Invalid thread!");
            Assert.Fatal(_sequenceId >= 0, "TSAnimation.Play - Invalid sequence!");
            _thread.Position = pos;
        }

        public override float GetPosition()
        {
            // Requires a successful Setup, as _thread is read directly.
            return _thread.Position;
        }

        protected override void _CopyTo(Animation animation)
        {
            base._CopyTo(animation);

            // The cast throws InvalidCastException unless the target is a TSAnimation. Only the
            // names are copied, so the copy resolves its own thread and sequence id in Setup.
            TSAnimation tsAnim = (TSAnimation)animation;
            tsAnim.ThreadName = this.ThreadName;
            tsAnim.SequenceFilename = this.SequenceFilename;
            tsAnim.SequenceName = this.SequenceName;
        }
    }
}
