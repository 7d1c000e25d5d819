/*
 * Callback signatures for controllers, joints, fixtures and ended contacts; the broadphase pair
 * callback takes both proxies by ref, and the filter returns a bool per fixture pair.
 */
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    public delegate void ControllerDelegate(Controller controller);

    public delegate void JointDelegate(FarseerJoint joint);

    public delegate void BroadphaseDelegate(ref FixtureProxy proxyA, ref FixtureProxy proxyB);

    public delegate bool CollisionFilterDelegate(Fixture fixtureA, Fixture fixtureB);

    public delegate void FixtureDelegate(Fixture fixture);

    public delegate void EndContactDelegate(Contact contact);
}
