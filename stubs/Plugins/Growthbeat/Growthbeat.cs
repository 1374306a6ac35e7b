// Stand-in for the Growthbeat SDK core (push and analytics service). Nothing is sent: it keeps whether it was
// initialised and whether it runs, for the host to show.
public class Growthbeat
{
	private static readonly Growthbeat instance = new Growthbeat();

	public static Growthbeat GetInstance()
	{
		return instance;
	}

	public bool Initialized { get; private set; }
	public bool Started { get; private set; }

	public void Initialize(string applicationId, string credentialId)
	{
		Initialized = true;
	}

	/// <summary>Starts the session; ignored before Initialize, as the SDK does.</summary>
	public void Start()
	{
		if (Initialized)
		{
			Started = true;
		}
	}

	public void Stop()
	{
		Started = false;
	}

	/// <summary>Back to a fresh process (the host resets between runs).</summary>
	public void Reset()
	{
		Initialized = Started = false;
	}
}
