// Stand-in for the avatar types of the XNA Framework 3.1 (Microsoft.Xna.Framework.GamerServices), with only the
// members this code base calls. Avatars load at once and draw nothing; an animation keeps its time.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarBodyType
    {
        Female,
        Male,
    }

    public enum AvatarAnimationPreset
    {
        Stand0,
        Celebrate,
        Clap,
        Wave,
    }

    public class AvatarDescription
    {
        private AvatarBodyType _bodyType;

        private AvatarDescription(AvatarBodyType bodyType)
        {
            _bodyType = bodyType;
        }

        public static AvatarDescription CreateRandom(AvatarBodyType bodyType)
        {
            return new AvatarDescription(bodyType);
        }
    }

    public class AvatarExpression
    {
    }

    public class AvatarRenderer
    {
        private AvatarDescription _description;
        public Matrix View;
        public Matrix World;
        public Matrix Projection;

        public AvatarRenderer(AvatarDescription description, bool useLoadingEffect)
        {
            _description = description;
        }

        public bool IsLoaded
        {
            get { return true; }
        }

        public void Draw(IList<Matrix> bones, AvatarExpression expression)
        {
        }
    }

    /// <summary>
    /// A preset animation: Update moves its position on, wrapping round when looping.
    /// </summary>
    public class AvatarAnimation
    {
        public const int BoneCount = 71;

        private AvatarAnimationPreset _preset;
        private TimeSpan _currentPosition;
        private TimeSpan _length = TimeSpan.FromSeconds(2);
        private Matrix[] _boneTransforms = new Matrix[BoneCount];

        public AvatarAnimation(AvatarAnimationPreset preset)
        {
            _preset = preset;
            for (int i = 0; i < BoneCount; i++)
                _boneTransforms[i] = Matrix.Identity;
        }

        public AvatarAnimationPreset Preset
        {
            get { return _preset; }
        }

        public TimeSpan CurrentPosition
        {
            get { return _currentPosition; }
        }

        public IList<Matrix> BoneTransforms
        {
            get { return _boneTransforms; }
        }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            _currentPosition += elapsedAnimationTime;
            if (_currentPosition > _length)
                _currentPosition = loop ? TimeSpan.FromTicks(_currentPosition.Ticks % _length.Ticks) : _length;
        }
    }
}
