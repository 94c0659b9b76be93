// Stand-in for XNA Framework 3.1 gamer services (Microsoft.Xna.Framework.GamerServices): the guide and
// the signed-in gamers. Nobody is signed in; the title is unpaid, so IsTrialMode answers true until a test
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
        private static bool _isVisible;
        private static StorageDevice _device = new StorageDevice();

        public static bool IsTrialMode
        {
            get { return _isTrialMode; }
            set { _isTrialMode = value; }
        }

        public static bool IsVisible
        {
            get { return _isVisible; }
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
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
            _isVisible = true;
            InputFeed.TextWanted = delegate(string typed)
            {
                _isVisible = false;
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
}
