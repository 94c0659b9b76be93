// Stand-in for XNA Framework 3.1 gamer services (Microsoft.Xna.Framework.GamerServices): avatars, the guide and
// the signed-in gamers. Avatars load at once (a disposed renderer is unloaded) and draw nothing; an animation keeps its time. Nobody is signed in; the title is unpaid, so IsTrialMode answers true until a test
// sets it false; ShowMarketplace buys nothing. The storage selector completes at once with the one device;
// the on-screen keyboard takes the next input line as the text typed.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent;
    }

    public class Gamer
    {
        private static SignedInGamerCollection _signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return _signedInGamers; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive;
        public GamerPrivileges Privileges = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        private Dictionary<PlayerIndex, SignedInGamer> _gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>The gamer signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                SignedInGamer gamer;
                _gamers.TryGetValue(index, out gamer);
                return gamer;
            }
        }
    }

    internal class GuideResult : IAsyncResult
    {
        public object Value;
        private object _state;
        private bool _completed;

        public GuideResult(object state)
        {
            _state = state;
        }

        public void Complete(object value)
        {
            Value = value;
            _completed = true;
        }

        public object AsyncState { get { return _state; } }
        public WaitHandle AsyncWaitHandle { get { return null; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return _completed; } }
    }

    public static class Guide
    {
        private static bool _isTrialMode = true;
        private static StorageDevice _device = new StorageDevice();

        public static bool IsTrialMode
        {
            get { return _isTrialMode; }
            set { _isTrialMode = value; }
        }

        public static bool IsVisible
        {
            get { return InputFeed.TextWanted != null; }
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            // Completes before returning and calls the callback at once on the caller's thread,
            // always with the one shared device; in XNA the selector shows the guide and completes
            // later.
            GuideResult result = new GuideResult(state);
            result.Complete(_device);
            if (callback != null)
                callback(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Value;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(state);
            // Title, description and defaultText are ignored, and the result completes only when
            // InputFeed hands over the next line; XNA shows its keyboard with the default text
            // filled in.
            InputFeed.TextWanted = delegate(string typed)
            {
                result.Complete(typed);
                if (callback != null)
                    callback(result);
            };
            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((GuideResult)result).Value;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public enum AvatarBodyType
    {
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
        private AvatarDescription()
        {
        }

        public static AvatarDescription CreateRandom(AvatarBodyType bodyType)
        {
            return new AvatarDescription();
        }
    }

    public class AvatarExpression
    {
    }

    public class AvatarRenderer : IDisposable
    {
        public Matrix View;
        public Matrix World;
        public Matrix Projection;
        private bool _isDisposed;

        public AvatarRenderer(AvatarDescription description, bool useLoadingEffect)
        {
        }

        public bool IsLoaded
        {
            get { return !_isDisposed; }
        }

        public void Dispose()
        {
            _isDisposed = true;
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
        /// <summary>
        /// Every preset lasts 2 s and all bones stay at identity here, whereas XNA's preset
        /// animations each have their own length and moving bones.
        /// </summary>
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
