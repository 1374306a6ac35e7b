// Stand-in for the GrowthPush SDK (push notifications of Growthbeat). Nothing is sent: it keeps the device token
// request, the badge, the events tracked and the tags set, for the host to show.
using System.Collections.Generic;

public class GrowthPush
{
	public enum Environment
	{
		UNKNOWN,
		DEVELOPMENT,
		PRODUCTION,
	}

	private static readonly GrowthPush instance = new GrowthPush();

	public static GrowthPush GetInstance()
	{
		return instance;
	}

	/// <summary>The environment the device token was asked for; null before RequestDeviceToken.</summary>
	public Environment? TokenEnvironment { get; private set; }
	public int BadgeClears { get; private set; }
	public List<string> TrackedEvents { get; } = new List<string>();
	public Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();

	public void RequestDeviceToken(string senderId, Environment environment)
	{
		TokenEnvironment = environment;
	}

	public void ClearBadge()
	{
		BadgeClears++;
	}

	public void TrackEvent(string name)
	{
		TrackedEvents.Add(name);
	}

	public void SetTag(string name, string value)
	{
		Tags[name] = value;
	}

	/// <summary>Sets the device's own tags (the SDK reads them from the device).</summary>
	public void SetDeviceTags()
	{
		Tags["Device"] = System.Environment.OSVersion.Platform.ToString();
		Tags["OS"] = System.Environment.OSVersion.VersionString;
		Tags["Language"] = System.Globalization.CultureInfo.CurrentCulture.Name;
		Tags["TimeZone"] = System.TimeZoneInfo.Local.Id;
	}

	/// <summary>Back to a fresh process (the host resets between runs).</summary>
	public void Reset()
	{
		TokenEnvironment = null;
		BadgeClears = 0;
		TrackedEvents.Clear();
		Tags.Clear();
	}
}
