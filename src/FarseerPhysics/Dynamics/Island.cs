/*
 * Plain value structs for per-body solver state: Position and Velocity each pair a vector with a
 * float, and SolverData bundles arrays of them with a TimeStep.
 */
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    public struct Position
    {
        public FVector2 c;
        public float a;
    }

    public struct Velocity
    {
        public FVector2 v;
        public float w;
    }

    public struct SolverData
    {
        public TimeStep step;
        public Position[] positions;
        public Velocity[] velocities;
    }
}
