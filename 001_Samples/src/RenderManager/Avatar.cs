/*
 * Draws a randomly generated male avatar playing a looping clap animation as a scene object.
 * OnRegister builds the avatar description, renderer and animations, registers for animation
 * callbacks and joins a T3DSceneGraph, found through the object database if none was set. Each
 * animation callback advances the clap, and each Render call pushes the world stack, draws through
 * the avatar renderer with its own fixed view, world and projection matrices, and pops.
 * OnUnregister leaves the scene graph and disposes the renderer; update and draw both skip work
 * until the renderer exists and reports IsLoaded.
 */
namespace RenveBex.Torque.RenderManager
{
   using System;
   using RenveBex.Torque.Core;
   using RenveBex.Torque.GFX;
   using RenveBex.Torque.MathUtil;
   using RenveBex.Torque.SceneGraph;
   using RenveBex.Torque.Sim;

   using Microsoft.Xna.Framework;
   using Microsoft.Xna.Framework.Audio;
   using Microsoft.Xna.Framework.Content;
   using Microsoft.Xna.Framework.GamerServices;
   using Microsoft.Xna.Framework.Graphics;
   using Microsoft.Xna.Framework.Input;
   using Microsoft.Xna.Framework.Media;

   using RenveBex.Torque.T3D;

   public class Avatar : TorqueObject, ISceneObject3D, IAnimatedObject
   {
      /// <summary>
      /// Set by every constructor call, so Instance returns the most recently constructed avatar,
      /// whether or not it is registered.
      /// </summary>
      private static Avatar _instance;
      private AvatarExpression avatarExpression;
      private AvatarDescription avatarDescription;
      private AvatarRenderer avatarRender;
      private AvatarAnimation avatarAnimation;
      private AvatarAnimation[] avatarAnimations;
      public static Avatar Instance { get { return _instance; } }

      public Avatar() {
         _instance = this;
      }

      public BaseSceneGraph SceneGraph
      {
         get
         {
            return _sceneGraph;
         }
         set
         {
            if (_sceneGraph == value)
               return;

            // Any non-null graph other than a T3DSceneGraph is ignored without error, leaving the
            // current graph in place.
            if (value != null && !(value is T3DSceneGraph))
               return;

            if (_sceneGraph != null)
               _sceneGraph.RemoveObject(this);

            _sceneGraph = value as T3DSceneGraph;

            // Before registration the graph is only remembered; OnRegister performs the AddObject.
            if (_sceneGraph != null && this.IsRegistered)
               _sceneGraph.AddObject(this);
         }
      }
      private T3DSceneGraph _sceneGraph;

      [System.Xml.Serialization.XmlIgnore]
      public Matrix Transform
      {
         get
         {
            // Always identity, and the setter discards its value; the avatar's placement comes
            // from the matrices set in _RenderAvatar.
            return Matrix.Identity;
         }
         set
         {
         }
      }

      public Box3F WorldBox
      {
         get
         {
            // Fixed box from -1e9 to 1e9 on every axis, independent of position and Size.
            return new Box3F(-1e9f, -1e9f, -1e9f, 1e9f, 1e9f, 1e9f);
         }
      }

      public bool Visible
      {
         get
         {
            return true;
         }
      }

      [TorqueCloneIgnore]
      [System.Xml.Serialization.XmlIgnore]
      public SceneContainerData SceneContainerData
      {
         get
         {
            return this._sceneContainerData;
         }
         set
         {
            this._sceneContainerData = value;
         }
      }
      private SceneContainerData _sceneContainerData = new SceneContainerData();

      /// <summary>
      /// Defaults to 10.
      /// </summary>
      public float Size { get { return _size; } set { _size = value; } }

      public void Render(SceneRenderState srs) {
         srs.World.Push();

         // Only the translation of _transform is overwritten each frame, so it follows the camera
         // position from the render state.
         this._transform.Translation = srs.CameraPosition;

         srs.World.LoadMatrix(this._transform);

         this._RenderAvatar(srs);

         srs.World.Pop();
      }

      public void UpdateAnimation(float dt) {
         // Advances the clap by dt seconds with looping on; before the renderer has loaded, or
         // after OnUnregister nulled it, time does not advance.
         if (this.avatarRender != null && this.avatarRender.IsLoaded)
            avatarAnimation.Update(TimeSpan.FromSeconds(dt), true);
      }

      public override bool OnRegister() {
         // If base registration fails, the avatar is neither built nor added to any graph.
         if (!base.OnRegister())
            return false;

         this._SetupAvatar();

         ProcessList.Instance.AddAnimationCallback(this, this);

         // A graph assigned through SceneGraph before registration takes precedence over the
         // database lookup.
         if (_sceneGraph == null) {
            this._sceneGraph = TorqueObjectDatabase.Instance.FindObject<T3DSceneGraph>();
         }
         if (_sceneGraph != null) {
            _sceneGraph.AddObject(this);
         }

         return true;
      }

      public override void OnUnregister() {
         base.OnUnregister();

         if (_sceneGraph != null) {
            _sceneGraph.RemoveObject(this);
         }

         // Nulling the renderer makes UpdateAnimation and _RenderAvatar skip work from here on.
         if (this.avatarRender != null) {
            this.avatarRender.Dispose();
            this.avatarRender = null;
         }
      }

      protected void _SetupAvatar() {
         // Load the player's avatar and randomize it.
         this.avatarDescription = AvatarDescription.CreateRandom(AvatarBodyType.Male);
         this.avatarExpression = new AvatarExpression();

         // The XNA avatar renderer loads asynchronously, which is why update and draw check
         // IsLoaded first.
         this.avatarRender = new AvatarRenderer(this.avatarDescription, true);
         this.avatarAnimation = new AvatarAnimation(AvatarAnimationPreset.Clap);

         // Update and draw use avatarAnimation above; entry 2 of this array is a separate Clap
         // instance.
         this.avatarAnimations = new AvatarAnimation[4];
         this.avatarAnimations[0] = new AvatarAnimation(AvatarAnimationPreset.Stand0);
         this.avatarAnimations[1] = new AvatarAnimation(AvatarAnimationPreset.Celebrate);
         this.avatarAnimations[2] = new AvatarAnimation(AvatarAnimationPreset.Clap);
         this.avatarAnimations[3] = new AvatarAnimation(AvatarAnimationPreset.Wave);
      }

      private void _RenderAvatar(SceneRenderState srs) {
         if (this.avatarRender != null && this.avatarRender.IsLoaded) {
            // Camera at (0,1,5) looking at (0,1,0) with Y up, independent of the scene camera
            // position.
            this.avatarRender.View = Matrix.CreateLookAt(
               new Vector3(0, 1, 5),
               new Vector3(0, 1, 0),
               Vector3.Up);

            // Turns the avatar half a turn, pi radians, about Y.
            this.avatarRender.World = Matrix.CreateRotationY(MathHelper.Pi);

            // Field of view and far plane come from the FreeCameraComponent of the object named
            // Player, looked up on every draw; the near plane is fixed at 0.01 and the aspect
            // ratio is the viewport's.
            FreeCameraComponent cameraComponent = TorqueObjectDatabase.Instance.FindObject<TorqueObject>("Player").Components.FindComponent<FreeCameraComponent>();
            this.avatarRender.Projection = Matrix.CreatePerspectiveFieldOfView(
               cameraComponent.FOV,
               GFXDevice.Instance.Device.Viewport.AspectRatio,
               0.01f,
               cameraComponent.FarDistance
            );

            this.avatarRender.Draw(this.avatarAnimation.BoneTransforms, this.avatarExpression);
         }
      }

      private Vector3 _direction = -Vector3.UnitZ;
      private Matrix _transform;
      private Matrix _animation1 = Matrix.Identity;
      private Matrix _animation2 = Matrix.Identity;
      private float _size = 10;


      #region ISceneObject Members
      /// <summary>
      /// Explicit interface members that forward to the TorqueObject implementations.
      /// </summary>
      RenveBex.Torque.Core.TorqueObjectType RenveBex.Torque.SceneGraph.ISceneObject.ObjectType
      {
         get { return base.ObjectType; }
      }

      bool RenveBex.Torque.SceneGraph.ISceneObject.IsDisposed
      {
         get { return base.IsDisposed; }
      }
      #endregion
   }
}
