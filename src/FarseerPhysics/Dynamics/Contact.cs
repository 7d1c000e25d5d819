/*
 * Declares the callback signatures used around contact solving, plus a bit-flag set for contact
 * state that can be combined with bitwise operators.
 */
using System;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// The old manifold is passed by ref, so a handler can change the caller's copy.
    /// </summary>
    public delegate void PreSolveDelegate(Contacts.Contact contact, ref Manifold oldManifold);

    public delegate void PostSolveDelegate(Contacts.Contact contact, Contacts.ContactVelocityConstraint impulse);
}

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>
    /// Each member is its own bit, so several can be set together; None means no bit is set.
    /// </summary>
    [Flags]
    public enum ContactFlags
    {
        None = 0,
        Island = (1 << 0),
        Touching = (1 << 1),
        Enabled = (1 << 2),
        Filter = (1 << 3),
        BulletHit = (1 << 4),
        TOI = (1 << 5)
    }
}
