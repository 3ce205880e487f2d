using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class GSUtil
{
	// One generator for every call, so two shuffles in the same clock tick still differ.
	static System.Random rnd = new System.Random();

	/// <summary>
	/// In-place Fisher-Yates shuffle. Lists with 0 or 1 items are left unchanged.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list) 
	{
		int n = list.Count;
		while (n > 1)
		{
			// k falls in [0, n), so an item may swap with itself.
			int k = (rnd.Next(0, n) % n);
			n--;
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}
