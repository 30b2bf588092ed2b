// Stand-in for the Flurry analytics agent: keeps whether a session is open and writes out each start,
// end and event.
using System;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new();
	public bool sessionOpen { get; private set; }

	public void onStartSession(string apiKey)
	{
		sessionOpen = true;
		Console.WriteLine("Analytics session started for " + apiKey);
	}

	public void onEndSession()
	{
		sessionOpen = false;
		Console.WriteLine("Analytics session ended");
	}

	public void logEvent(string eventName) => Console.WriteLine("Analytics event " + eventName);
}
