/*
 * Base component that makes its owner the control object of a player and passes that player's
 * moves to subclasses. Registration adds a tick callback and sets ControlObject. Post-registration
 * takes the player's InputMap and the gamepad and keyboard device ids and hands them to
 * _SetupInput, and each tick that carries a move calls _UpdateInput. Unregistration clears
 * ControlObject and gives the player a fresh InputMap.
 */
namespace RenveBex.Torque.T3D
{
   using RenveBex.Torque.Core;
   using RenveBex.Torque.Sim;

   public class T3DInputComponent : T3DSceneClient, ITickObject
   {
      private int _playerIndex = 0;
      public int PlayerIndex
      {
         get { return this._playerIndex; }
         set { this._playerIndex = value; }
      }

      protected InputMap _inputMap;

      public virtual void ProcessTick(Move move, float dt)
      {
         // Ticks without a move never reach _UpdateInput.
         if (move != null)
         {
            _UpdateInput(move, dt);
         }
      }

      public virtual void InterpolateTick(float k)
      {

      }

      protected override bool _OnRegister(RenveBex.Torque.Core.TorqueObject owner)
      {
         if (!base._OnRegister(owner))
            return false;

         ProcessList.Instance.AddTickCallback(this.Owner, this);

         // PlayerIndex must be set before registration, since it selects the player here and in
         // _PostRegister.
         Player p = PlayerManager.Instance.GetPlayer(this._playerIndex);

         p.ControlObject = Owner;

         return true;
      }

      protected override void _PostRegister()
      {
         base._PostRegister();

         // setup our input map
         this._inputMap = PlayerManager.Instance.GetPlayer(this._playerIndex).InputMap;

         // The gamepad device name is built from the player index, for example gamepad0 for player
         // 0.
         int pad = InputManager.Instance.FindDevice("gamepad" + this._playerIndex);
         int keys = InputManager.Instance.FindDevice("keyboard");

         // this allows a subclass to react
         _SetupInput(this._inputMap, pad, keys);
      }


      protected override void _OnUnregister()
      {
         base._OnUnregister();

         PlayerManager.Instance.GetPlayer(this._playerIndex).ControlObject = null;
         // Replacing the map drops any bindings a subclass added in _SetupInput.
         PlayerManager.Instance.GetPlayer(this._playerIndex).InputMap = new InputMap();
      }

      protected override void _RegisterInterfaces(TorqueObject owner)
      {
         base._RegisterInterfaces(owner);

         owner.RegisterCachedInterface("input", this.SceneGroupName, this,
             new TorqueInterfaceWrap<T3DInputComponent>());
      }

      protected virtual void _SetupInput(InputMap inputMap, int gamepad, int keyboard)
      {
      }

      protected virtual void _UpdateInput(Move move, float dt)
      {
      }
   }
}
