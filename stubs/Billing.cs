// Stand-in for the billing plug-in (in-app purchases): no store is reached, so nothing is bought
// here. It starts with nothing owned and refuses every purchase.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	private static List<string> s_Owned = new List<string>();

	public static bool Init()
	{
		Debug.Log("Billing: started");
		return true;
	}

	public static bool Purchase(string productId)
	{
		Debug.Log("Billing: purchase of " + productId + " refused, unpaid");
		return false;
	}

	public static string[] GetOwned()
	{
		return s_Owned.ToArray();
	}

	// For tests only: a product that the test marks owned.
	public static void MarkOwned(string productId)
	{
		s_Owned.Add(productId);
	}

	internal static void Reset()
	{
		s_Owned.Clear();
	}
}
