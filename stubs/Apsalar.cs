// Stand-in for the Apsalar analytics plug-in: events are logged, not sent.
using UnityEngine;

public static class Apsalar
{
	public static void SendEvent(string name)
	{
		Debug.Log("Apsalar: " + name);
	}
}
