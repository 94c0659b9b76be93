using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.TS;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class animates a TSThread where the actual animation position
    /// can be set directly.
    /// </summary>
    public class TSTrackAnimation : TrackAnimation
    {
        /// <summary>
        /// Name of the sequence to play.
        /// </summary>
        private string _sequenceName;
        /// <summary>
        /// Filename of the sequence to play.
        /// </summary>
        private string _sequenceFilename;

        /// <summary>
        /// Name of the thread to animate.
        /// </summary>
        private string _threadName;

        /// <summary>
        /// Reference to the TSThread to animate.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// Get the name of the thread to animate.
        /// </summary>
        public string ThreadName
        {
            get { return _threadName; }
            set { _threadName = value; }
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
        /// Get the thread that is being animated.
        /// </summary>
        public Thread Thread
        {
            get { return _thread; }
        }

        ///////////////////////////////////////////////////////////////////////
        // Animation Interface
        ///////////////////////////////////////////////////////////////////////
        #region Animation Interface

        public override bool Setup(T3DAnimationComponent manager)
        {
            if (!base.Setup(manager)) return false;

            // The render component is looked up under the manager's scene group name. Setup fails
            // unless that component is a T3DTSRenderComponent.
            TorqueInterfaceWrap<IRenderable3D> data = manager.Owner.Components.GetInterface<TorqueInterfaceWrap<IRenderable3D>>("render", manager.SceneGroupName);
            if (data == null ||
                data.Wrap == null ||
                !(data.Wrap is T3DTSRenderComponent))
                return false;

            int sequenceId = -1;
            T3DTSRenderComponent render = data.Wrap as T3DTSRenderComponent;
            // A sequence filename takes precedence over a sequence name. When both are empty,
            // sequenceId stays -1 and Setup fails.
            if (!string.IsNullOrEmpty(_sequenceFilename))
            {
                render.LoadSequence(_sequenceFilename);
                // The loaded sequence is taken to be the last entry in the shape's list, e.g. 3
                // sequences after loading gives id 2.
                sequenceId = render.Shape.Sequences.Length - 1;
            }
            else if(!string.IsNullOrEmpty(_sequenceName))
            {
                sequenceId = render.Shape.FindSequence(_sequenceName);
            }
            // Any negative id, including the initial -1 or a name that was not found, makes Setup
            // fail before a thread is added.
            if (sequenceId < 0)
                return false;

            // SetPosition and GetPosition use this thread, so they need a successful Setup first.
            _thread = render.AddThread(_threadName, sequenceId, false);
            if (_thread == null) return false;

            return true;
        }

        public override void SetPosition(float pos)
        {
            Assert.Fatal(_thread != null, "TSTrackAnimation._SetPosition - Invalid thread!");
            // The value goes straight to the thread; this method does no clamping or scaling.
            _thread.Position = pos;
        }

        public override float GetPosition()
        {
            // _thread is read here without a check.
            return _thread.Position;
        }
        #endregion

        protected override void _CopyTo(Animation animation)
        {
            base._CopyTo(animation);

            // The target must be a TSTrackAnimation. The thread is not copied, so the clone gets
            // its own thread in its own Setup.
            TSTrackAnimation tsAnim = (TSTrackAnimation)animation;
            tsAnim.ThreadName = this.ThreadName;
            tsAnim.SequenceFilename = this.SequenceFilename;
            tsAnim.SequenceName = this.SequenceName;
        }
    }
}
