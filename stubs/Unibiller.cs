// Stand-in for the Unibill billing library: nothing is paid for, so clearing transactions only prints.
using UnityEngine;

public static class Unibiller
{
	public static void clearTransactions() {
		Debug.Log("Unibiller: transactions cleared");
	}
}
