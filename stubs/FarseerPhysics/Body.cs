// Stands in for the physics library's rigid body. Bodies do not spin.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
	public enum BodyType
	{
		Static = 0,  // never moves on its own
		Dynamic = 2, // falls, moves, and is stopped by static shapes
	}

	public class Body
	{
		FVector2 position;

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

		internal void SynchronizeFixtures()
		{
			foreach (Fixture f in FixtureList)
				f.Synchronize();
		}
	}
}
