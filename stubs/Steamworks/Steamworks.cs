// Stand-in for the store platform's client (Steamworks). There is no client here, so
// SteamInterface is null: no platform language, no achievements, no overlay.
// Steamworks and Stats sit in the global namespace, where the game looks for them.

public static class Steamworks
{
	// The connection to the running client; null when there is none (always, here).
	public static SteamworksManaged.SteamInterface SteamInterface { get; private set; }

	// Last status text of the platform layer; the game clears it on menu picks.
	public static string status = string.Empty;

	static Steamworks()
	{
		SteamInterface = ProgNet.ClientConnector.Connect();
	}
}

// Achievements on the platform, through the client if there is one.
public static class Stats
{
	public static void SetAchievement(string id)
	{
		SteamworksManaged.SteamInterface si = Steamworks.SteamInterface;
		if (si != null && si.IsAvailable)
			si.UserStats.SetAchievement(id);
	}

	// Opens the platform overlay's achievement page.
	public static void ShowSteamAchievements()
	{
		SteamworksManaged.SteamInterface si = Steamworks.SteamInterface;
		if (si != null && si.IsAvailable)
			si.UserStats.ShowAchievements();
	}
}

namespace SteamworksManaged
{
	// One connection to the store client: the interfaces it offers.
	public class SteamInterface
	{
		public bool IsAvailable { get; private set; }
		public SteamApps Apps { get; private set; }
		public STEAMWORKS.SteamUserStats UserStats { get; private set; }
	}

	// What the client knows about the game as installed.
	public class SteamApps
	{
		// The language picked for the game in the client, e.g. "english", "french"; none without a client.
		public string GetCurrentGameLanguage()
		{
			return null;
		}
	}
}

namespace STEAMWORKS
{
	// The player's achievements as the client keeps them.
	public class SteamUserStats
	{
		// Unlocks the achievement on the client, which keeps it.
		public void SetAchievement(string id)
		{
		}

		// The client would draw its overlay; nothing to draw without one.
		public void ShowAchievements()
		{
		}
	}
}

namespace ProgNet
{
	// Finds the running store client and connects to it.
	public static class ClientConnector
	{
		// There is no client in this build, so there is never a connection.
		public static SteamworksManaged.SteamInterface Connect()
		{
			return null;
		}
	}
}
