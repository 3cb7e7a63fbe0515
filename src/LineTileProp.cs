/*
 * Holds a tile height, 5.12 by default, that each instance can set.
 */
using UnityEngine;

public class LineTileProp : MonoBehaviour {
	public float height = 5.12f;
}
