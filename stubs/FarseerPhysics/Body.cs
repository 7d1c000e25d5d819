// Stands in for the physics library's rigid body. Bodies do not spin: Rotation only turns
// the shapes, nothing changes it but the caller.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
	public enum BodyType
	{
		Static = 0,    // never moves on its own
		Kinematic = 1, // moves by its velocity, ignores gravity, is not pushed
		Dynamic = 2,   // falls, moves, and is stopped by static and kinematic shapes
	}

	public class Body
	{
		FVector2 position;
		float rotation;
		internal FVector2 force;

		// Null once the body has been removed from its world.
		public World World { get; internal set; }
		public BodyType BodyType { get; set; }
		public FVector2 LinearVelocity { get; set; }
		public bool IgnoreGravity { get; set; }
		public bool Enabled { get; set; }
		public object UserData { get; set; }
		public List<Fixture> FixtureList { get; private set; }

		public Body(World world, object userData = null)
		{
			FixtureList = new List<Fixture>();
			UserData = userData;
			Enabled = true;
			world.AddBody(this);
		}

		// Setting the position moves the body at once (a teleport, nothing is swept).
		public FVector2 Position
		{
			get { return position; }
			set
			{
				position = value;
				SynchronizeFixtures();
			}
		}

		// Radians.
		public float Rotation
		{
			get { return rotation; }
			set
			{
				rotation = value;
				SynchronizeFixtures();
			}
		}

		// True when every fixture is a sensor; setting it sets all fixtures.
		public bool IsSensor
		{
			get
			{
				foreach (Fixture f in FixtureList)
					if (!f.IsSensor)
						return false;
				return FixtureList.Count > 0;
			}
			set
			{
				foreach (Fixture f in FixtureList)
					f.IsSensor = value;
			}
		}

		// Sum of density * area over the fixtures; 1 when that is zero (edges, zero density).
		public float Mass
		{
			get
			{
				float m = 0f;
				foreach (Fixture f in FixtureList)
					m += f.Shape.Density * f.Shape.Area;
				return m > 0f ? m : 1f;
			}
		}

		internal void SynchronizeFixtures()
		{
			foreach (Fixture f in FixtureList)
				f.Synchronize();
		}
	}
}
