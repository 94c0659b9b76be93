/*
 * Scatters copies of a template object around this object's position when it registers, and can
 * place each copy on the ground beneath it. Each clone gets a random XY offset inside a square of
 * half-width SpreadRadius. With DropToTerrain set, a vertical ray cast moves the clone onto
 * terrain or geometry. Every clone is registered with the object database before this object
 * finishes its own registration.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Util;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.T3D.RigidCollision;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// Billboards that are located on terrain.
    /// </summary>
    public class XTerrainBillboards : TorqueObject
    {
        public TorqueObject BillboardTemplate { get; set; }

        public float SpreadRadius { get; set; }

        public bool DropToTerrain { get; set; }

        public int Quantity { get; set; }

        public override bool OnRegister()
        {
            TorqueObject gameObj;
            // A Quantity of zero or less creates no clones.
            for (int i = 0; i < Quantity; i++)
            {
                gameObj = BillboardTemplate.Clone();
                T3DSceneComponent originSC = this.Components.FindComponent<T3DSceneComponent>();
                T3DSceneComponent objectSC = gameObj.Components.FindComponent<T3DSceneComponent>();

                if (originSC != null && objectSC != null)
                {
                    objectSC.Position = originSC.Position;
                    // X and Y each get an independent offset in [-SpreadRadius, SpreadRadius], so
                    // the area is a square, not a disk. Z keeps the origin's height. For example,
                    // a radius of 10 allows up to ±10 on each axis.
                    objectSC.Position += new Vector3(TorqueUtil.GetFastRandomFloat(-1 * SpreadRadius, SpreadRadius), TorqueUtil.GetFastRandomFloat(-1 * SpreadRadius, SpreadRadius), 0);
                    if (DropToTerrain)
                        MoveSelectedObjectToGround(gameObj, gameObj.Components.FindComponent<T3DBillboardRenderComponent>().Height);
                }
                // A clone is registered even when either scene component is missing and it was not
                // positioned.
                TorqueObjectDatabase.Instance.Register(gameObj);
            }
            return base.OnRegister();
        }

        /// <summary>
        /// Moves the selected game object to the ground.
        /// </summary>
        public void MoveSelectedObjectToGround(TorqueObject obj, float ObjectHeight)
        {
            T3DSceneComponent selectedObjectSC = obj.Components.FindComponent<T3DSceneComponent>();
            if (selectedObjectSC != null)
            {
                Vector3 objectPosition = selectedObjectSC.Position;
                XTerrain terrain = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
                if (terrain != null)
                {
                    TorqueObjectType typeMask = TorqueObjectType.NoObjects;
                    typeMask += TorqueObjectDatabase.Instance.GetObjectType("Terrain") + TorqueObjectDatabase.Instance.GetObjectType("StaticGeometry");

                    RayCastQueryData rayCastData = new RayCastQueryData();
                    rayCastData.Position = objectPosition;
                    // The first cast goes straight down up to 1000 units, skipping the object
                    // itself.
                    rayCastData.Direction = new Vector3(0, 0, -1);
                    rayCastData.Length = 1000;
                    rayCastData.IgnoreObject = selectedObjectSC.Owner; 

                    RigidCollisionManager collisionManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>();
                    collisionManager.CollisionScene.CastRay(rayCastData);

                    // A zero intersection is read as no hit.
                    if (rayCastData.Intersection != Vector3.Zero)
                    {
                        selectedObjectSC.Position = rayCastData.Intersection;
                        // The object is raised by half its height so its base rests on the hit
                        // point. A height of 4 lifts it by 2.
                        selectedObjectSC.Position = selectedObjectSC.Position + new Vector3(0, 0, ObjectHeight/2);
                        return;
                    }

                    // With nothing below, a ray is cast upward from the same position. An upward
                    // hit places the object at the point without the half-height lift.
                    rayCastData.Direction = new Vector3(0, 0, 1);
                    collisionManager.CollisionScene.CastRay(rayCastData);

                    if (rayCastData.Intersection != Vector3.Zero)
                    {
                        selectedObjectSC.Position = rayCastData.Intersection;
                        return;
                    }
                }
            }
        }
    }
}
