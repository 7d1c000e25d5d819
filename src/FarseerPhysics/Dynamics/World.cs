/*
 * Declares the ray-cast callback, which receives fixture, point, normal and fraction and returns a
 * float, and world flags whose values each use a distinct bit.
 */
using System;
using FarseerPhysics.Collision;
using FarseerPhysics.Controllers;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    public delegate float RayCastCallback(Fixture fixture, FVector2 point, FVector2 normal, float fraction);

    [Flags]
    public enum WorldFlags
    {
        NewFixture = 0x0001,
        ClearForces = 0x0004,
        SubStepping = 0x0010
    }
}
