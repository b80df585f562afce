/*
 * Keeps stopwatches keyed by an increasing int. Start() creates one and returns its key, and the
 * other methods look it up by that key.
 */
using UnityEngine;
using System.Diagnostics;

public static class ProcessingTimeTest
{

	static int id = 1;
	static System.Collections.Generic.Dictionary<int, Stopwatch> Stopwatches = new System.Collections.Generic.Dictionary<int, Stopwatch>();

	public static int Start()
	{
		Stopwatches[id] = new Stopwatch();
		Stopwatches[id].Start();
		UnityEngine.Debug.Log("ProcessingTimeTestStart:" + id);
		
		// Returns the current key and then increments it, so keys start at 1.
		return id ++;
	}

	public static void Start(int id)
	{
		Stopwatches[id].Start();
	}

	public static string End(int id)
	{
		Stopwatches[id].Stop();

		System.TimeSpan ts = Stopwatches[id].Elapsed;
		// The fields are not zero-padded: 1.5 seconds prints as 0:0:1.500.
		string t = string.Format ("{0}:{1}:{2}.{3}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
		UnityEngine.Debug.Log("ProcessingTimeTestEnd:id=" + id + " time= " + t );

		return t;
	}

	public static void Reset(int id)
	{
		Stopwatches[id].Reset();
	}
}
