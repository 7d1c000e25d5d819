// Stands in for physics library types the vendored fragments name (delegates, FixtureProxy)
// but that this small replacement has no use for: contacts, manifolds, controllers, joints.
// This replacement creates none of them.

namespace FarseerPhysics.Collision
{
	// Contact points of two touching shapes (passed by ref to PreSolveDelegate).
	public struct Manifold
	{
	}
}

namespace FarseerPhysics.Dynamics.Contacts
{
	// A touching pair of fixtures (collision and separation delegates).
	public class Contact
	{
	}

	// Impulses solved for one contact (PostSolveDelegate).
	public class ContactVelocityConstraint
	{
	}
}

namespace FarseerPhysics.Controllers
{
	// Something that acts on bodies each step (ControllerDelegate).
	public abstract class Controller
	{
	}
}

namespace FarseerPhysics.Dynamics.Joints
{
	// A constraint between two bodies (JointDelegate).
	public abstract class FarseerJoint
	{
	}
}
