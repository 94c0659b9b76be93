using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A join between two bodies that are in fact, in contact.
    /// </summary>
    public class RigidContactConstraint : RigidConstraint
    {
        #region Contact - data struct defining a contact

        /// <summary>
        /// One contact point; R1 and R2 are taken from the centers of mass when SetContactManifold
        /// runs.
        /// </summary>
        public struct Contact
        {
            // Contact information
            public Vector3 Normal;          //!< normal direction of impulses
            /// <summary>
            /// Resolve stays false until Prepare sets it.
            /// </summary>
            public Vector3 R1;              //!< offsets from body1 cm to impact
            public Vector3 R2;              //!< offsets from body2 cm to impact
            public float Depth;             //!< overlap of collision

            // Resolution information
            public float Inertia;           //!< constant inertia scalar for impulse solving.
            public float Impulse;           //!< accumulated inpulse strength
            public float Restitution;       //!< coefficient of restitution
            public float StaticFriction;    //!< coefficient of static friction
            public float KineticFriction;   //!< coefficient of kinetic friction
            public float DepthBias;         //!< contact penetration bias

            // Resolution Flag
            public bool Resolve;            //!< do we resolve this contact point?
        }
        #endregion

        #region Private constants

        private const float _ContactDepth = 0.0f;
        /// <summary>
        /// Fraction of the penetration corrected: depth -0.02 with timeStep 0.01 gives a DepthBias
        /// of 0.1 units/s.
        /// </summary>
        private const float _ContactBias = 0.1f;
        #endregion

        #region Public access methods/variables

        /// <summary>
        /// Iterate our contact chains for this constraint
        /// </summary>
        public RigidContactConstraint NextContact1 { get { return _next1; } }
        public RigidContactConstraint NextContact2 { get { return _next2; } }

        /// <summary>
        /// True only if every contact resolves; with no contacts it is true.
        /// </summary>
        public bool ContactResolve
        {
            get
            {
                for (int i = 0; i < _count; ++i)
                {
                    if (!_contactList[i].Resolve) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Average of our contact normals
        /// </summary>
        public Vector3 ContactNormal
        {
            // The sum is not normalized; with no contacts the division gives NaN.
            get
            {
                Vector3 arv = Vector3.Zero;
                for (int i = 0; i < _count; ++i)
                {
                    arv += _contactList[i].Normal;
                }
                return arv / ((float)_count);
            }
        }
        #endregion

        #region RigidConstaint overrides

        public override void Prepare(float timeStep)
        {
            // The less bouncy material decides restitution, and friction coefficients multiply:
            // 0.5 and 0.4 give 0.2.
            RigidMaterial m1 = _body1.Material;
            RigidMaterial m2 = _body2.Material;

            // cache off combined material data
            float restitution = MathHelper.Min(m1.Restitution, m2.Restitution);
            float staticFriction = m1.StaticFriction * m2.StaticFriction;
            float kineticFriction = m1.KineticFriction * m2.KineticFriction;

            // Preparing first fills Inertia, DepthBias and Resolve; those values then move with
            // their contacts in the sort.
            for (int i = 0; i < _count; ++i)
                _PrepareContact(ref _contactList[i], restitution,
                    staticFriction, kineticFriction, timeStep);

            // Sort the contacts in order of depth
            for (int i = 0; i < _count - 1; ++i)
            {
                // Selection sort, largest depth first; penetration is negative, so the shallowest
                // contacts come first and the deepest last.
                int largeIdx = i;           // index of the largest element
                float largeDepth = _contactList[i].Depth;    // depth of the largest element
                for (int j = i + 1; j < _count; j++)
                {
                    if (_contactList[j].Depth > largeDepth)
                    {
                        largeIdx = j;
                        largeDepth = _contactList[j].Depth;
                    }
                }
                TorqueUtil.Swap(ref _contactList[i], ref _contactList[largeIdx]);
            }
        }

        public void Callback(float dt)
        {
            // Both bodies' Data must hold a CollisionBody, or GetData throws.
            T3DRigidComponent r1 = _body1.GetData<CollisionBody>().RigidComponent;
            T3DRigidComponent r2 = _body2.GetData<CollisionBody>().RigidComponent;

            // Each handler gets itself first and the other component second. Both share the same
            // array, whose length is MaxContacts, so only the first _count entries are valid.
            if (r1.OnCollision != null) r1.OnCollision(r1, r2, _contactList, _count, dt);
            if (r2.OnCollision != null) r2.OnCollision(r2, r1, _contactList, _count, dt);
        }

        /// <summary>
        /// Left empty; solving goes through ResolveCollision, ResolveContact and ResolveShock.
        /// </summary>
        public override void Resolve()
        {
        }
        #endregion

        #region Contact chain methods

        /// <summary>
        /// Walks the contact chains for the given body
        /// </summary>
        public RigidContactConstraint WalkContactChain(RigidBody body, out RigidBody otherBody)
        {
            // body must be one of the pair; the return value is the next link in that body's own
            // chain.
            if (body == _body1)
            {
                otherBody = _body2;
                return _next1;
            }
            Assert.Fatal((body == _body2), "body not body1 or body2");
            otherBody = _body1;
            return _next2;
        }
        #endregion

        #region RigidCollisionManager methods

        /// <summary>
        /// Extracts the contact constraint parameters of the collidability lists and uses them to
        /// fill the contact constraints array.
        /// </summary>
        public void SetContactManifold(CollisionContactList list)
        {
            // list.Count must not exceed MaxContacts, because the array has a fixed size.
            Vector3 cm1 = _body1.Position;
            Vector3 cm2 = _body2.Position;
            _count = list.Count;
            for (int i = 0; i < list.Count; ++i)
            {
                Contact c = new Contact();
                c.Normal = list[i].Normal;
                c.R1 = list[i].Position - cm1;
                c.R2 = list[i].Position - cm2;
                c.Depth = list[i].Depth;
                _contactList[i] = c;
            }
        }

        /// <summary>
        /// Collision Resolution - this resoves impulse based collisions, i.e. hard object contact.
        /// </summary>
        public void ResolveCollision()
        {
            // cp is a copy, so nothing written to it is kept.
            for (int i = 0; i < _count; ++i)
            {
                Contact cp = _contactList[i];
                if (cp.Resolve)
                {
                    float presRelVel =
                        Vector3.Dot(_body1.GetPointVelocity(cp.R1) -
                            _body2.GetPointVelocity(cp.R2), cp.Normal);

                    // If the is moving away from the other, we don't need to deal with resolution
                    if (presRelVel > 0) continue;
                    // Closing at -2 with restitution 0.5 and Inertia 1 gives an impulse of 3.
                    float impulse = -presRelVel * (1f + cp.Restitution) * cp.Inertia;
                    Vector3 force = cp.Normal * impulse;
                    _body1.ApplyImpulse(cp.R1, force);
                    _body2.ApplyImpulse(cp.R2, -force);
                    Vector3 vec = _body1.GetPointVelocity(cp.R1) - _body2.GetPointVelocity(cp.R2); //tangential relative velocity
                    vec -= Vector3.Dot(vec, cp.Normal) * cp.Normal;
                    float mag = vec.Length();
                    if (mag == 0) continue;
                    vec *= 1.0f / mag;
                    float mu = cp.StaticFriction;
                    // Impulse that would stop the tangential sliding completely.
                    float fricUnit = mag / (_body1.GetStopConstant(cp.R1, vec) + _body2.GetStopConstant(cp.R2, vec));
                    // Coulomb friction: static if the stopping impulse fits within mu times the
                    // normal impulse, else the kinetic fraction.
                    if (fricUnit > mu * impulse) fricUnit = impulse * cp.KineticFriction;
                    force = vec * -fricUnit;
                    _body1.ApplyImpulse(cp.R1, force);
                    _body2.ApplyImpulse(cp.R2, -force);
                }
            }
        }

        /// <summary>
        /// Contact Resolution - this resolves collisions without restitution, these are common in
        /// resting contact scenarios, such as an object at rest on a surface.  Without resting
        /// contact, an object spinning on the ground would eventually pop into the air.
        /// </summary>
        public void ResolveContact(float relaxation)
        {
            for (int i = 0; i < _count; ++i)
            {
                Contact cp = _contactList[i];
                if (cp.Resolve)
                {
                    float presRelVel =
                        Vector3.Dot(_body1.GetPointVelocity(cp.R1) -
                            _body2.GetPointVelocity(cp.R2), cp.Normal);

                    // Only continue if the bodies are moving towards each other
                    if (presRelVel > cp.DepthBias) continue;
                    float impulse = (cp.DepthBias - presRelVel) * cp.Inertia;
                    Vector3 force = cp.Normal * impulse;
                    _body1.ApplyImpulse(cp.R1, force);
                    _body2.ApplyImpulse(cp.R2, -force);
                    Vector3 vec = _body1.GetPointVelocity(cp.R1) - _body2.GetPointVelocity(cp.R2); //tangential relative velocity
                    vec = vec - Vector3.Dot(vec, cp.Normal) * cp.Normal;
                    float mag = vec.Length();
                    if (mag <= 0) continue;
                    impulse = Math.Abs(impulse);
                    vec *= 1.0f / mag;
                    float mu = cp.StaticFriction;
                    float fricUnit = mag / (_body1.GetStopConstant(cp.R1, vec) +
                        _body2.GetStopConstant(cp.R2, vec));
                    if (fricUnit > mu * impulse) fricUnit = impulse * cp.KineticFriction;
                    force = vec * -fricUnit;
                    _body1.ApplyImpulse(cp.R1, force);
                    _body2.ApplyImpulse(cp.R2, -force);
                }
            }
        }

        /// <summary>
        /// Contact Shock Resolution - this resolves contacts with one static body.
        /// </summary>
        public void ResolveShock(RigidBody staticRigid)
        {
            // Only continue if one of the objects is not frozen
            if (_body1.Frozen && _body2.Frozen) return;

            // Use the temp staticRigid in place of a frozen static body
            RigidBody body1 = (_body1.Frozen) ? staticRigid : _body1;
            // staticRigid takes the frozen body's impulses, so the effective mass is recomputed
            // below instead of using cp.Inertia.
            RigidBody body2 = (_body2.Frozen) ? staticRigid : _body2;

            for (int i = 0; i < _count; ++i)
            {
                Contact cp = _contactList[i];
                if (cp.Resolve)
                {
                    float presRelVel = Vector3.Dot(body1.GetPointVelocity(cp.R1) -
                        body2.GetPointVelocity(cp.R2), cp.Normal);

                    // Only continue if the bodies are moving towards each other
                    if (presRelVel > cp.DepthBias) continue;

                    float inertiaUnit = 1.0f / (body1.GetStopConstant(cp.R1, cp.Normal) +
                        body2.GetStopConstant(cp.R2, cp.Normal));

                    float impulse = (cp.DepthBias - presRelVel) * inertiaUnit;
                    Vector3 force = cp.Normal * impulse;
                    body1.ApplyImpulse(cp.R1, force);
                    body2.ApplyImpulse(cp.R2, -force);
                    Vector3 vec = body1.GetPointVelocity(cp.R1) - body2.GetPointVelocity(cp.R2); //tangential relative velocity
                    vec -= Vector3.Dot(vec, cp.Normal) * cp.Normal;
                    float mag = vec.Length();
                    if (mag <= 0) continue;
                    vec *= 1.0f / mag;
                    inertiaUnit = 1.0f / (body1.GetStopConstant(cp.R1, vec) +
                        body2.GetStopConstant(cp.R2, vec));
                    impulse = Math.Abs(impulse);
                    float mu = cp.StaticFriction;
                    float fricUnit = mag * inertiaUnit;
                    if (fricUnit > mu * impulse) fricUnit = impulse * cp.KineticFriction;
                    force = vec * -fricUnit;
                    body1.ApplyImpulse(cp.R1, force);
                    body2.ApplyImpulse(cp.R2, -force);
                }
            }
        }

        /// <summary>
        /// Readies this object for reuse on a new pair: links and contacts are cleared.
        /// </summary>
        public void Reset(RigidBody a, RigidBody b)
        {
            Assert.Fatal(a.RigidScene != null && b.RigidScene != null, "RigidConstraint: Bodies must be in a scene");
            Assert.Fatal(a.RigidScene == b.RigidScene, "RigidConstraint: Bodies not in the same scene");
            _body1 = a;
            _body2 = b;
            _next1 = _next2 = null;
            _count = 0;
        }

        #endregion

        #region Private methods/variables

        private int _count;
        private RigidContactConstraint _next1;
        private RigidContactConstraint _next2;

        /// <summary>
        /// Fixed capacity of MaxContacts.
        /// </summary>
        private Contact[] _contactList = new Contact[CollisionContactList.MaxContacts];

        private void _PrepareContact(ref Contact cp, float restitution,
            float staticFriction, float kineticFriction, float timeStep)
        {
            // Effective mass along the normal; with both bodies frozen this is 1/0, infinity.
            cp.Inertia = 1.0f / (_body1.GetStopConstant(cp.R1, cp.Normal) +
                _body2.GetStopConstant(cp.R2, cp.Normal));

            cp.Restitution = restitution;
            cp.StaticFriction = staticFriction;
            cp.KineticFriction = kineticFriction;

            // if the contact depth is greater than zero, the bodies have separated from a
            // collision
            cp.DepthBias = cp.Depth > 0 ?
                0 :     // no bias
                _ContactBias * -cp.Depth / (timeStep * 2);

            cp.Impulse = 0.0f;
            // A contact is resolved only if both components allow it.
            cp.Resolve = _body1.GetData<CollisionBody>().RigidComponent.ResolveCollisions &&
                _body2.GetData<CollisionBody>().RigidComponent.ResolveCollisions;
        }

        /// <summary>
        /// Adds this constraint at the head of both bodies' chains; _next1 follows body 1's chain
        /// and _next2 body 2's. The old heads must be read before the bodies are pointed here.
        /// </summary>
        internal void _AddContactChain(RigidBody a, RigidBody b)
        {
            _next1 = a.ContactChain;
            _next2 = b.ContactChain;
            a._SetContactChain(this);
            b._SetContactChain(this);
        }
        #endregion
    }
}
