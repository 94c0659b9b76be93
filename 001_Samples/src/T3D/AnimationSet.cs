/*
 * Groups several animations so that play, pause, stop, seek and per-frame update calls on the
 * group are forwarded to each child in list order. The child list is filled by the Torque XML
 * deserializer through the Animations element. Setup is inherited unchanged from Animation and
 * only stores the manager, so this class does not set up its children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class is simply a grouping of other animations that will play
    /// simulantaneously.
    /// </summary>
    public class AnimationSet : Animation
    {
        /// <summary>
        /// List of Animations to play/pause/stop simultaneously.
        /// </summary>
        [TorqueXmlDeserializeInclude()]
        [XmlElement(ElementName = "Animations")]
        private List<Animation> _animations = new List<Animation>();

        public override void Play()
        {
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Play();
            }
        }

        public override void Pause()
        {
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Pause();
            }
        }

        public override void Stop()
        {
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Stop();
            }
        }

        public override void SetPosition(float pos)
        {
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].SetPosition(pos);
            }
        }

        public override float GetPosition()
        {
            // Only the first child's position is reported. Children seeked together through
            // SetPosition share it, but children advancing at different rates can differ from it.
            // An empty set returns 0.
            if(_animations.Count > 0)
                return _animations[0].GetPosition();
            return 0.0f;
        }

        public override void Update(float dt)
        {
            // The same dt is passed to each child unscaled; the set's own TimeScale is not applied
            // here.
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Update(dt);
            }
        }
    }
}
