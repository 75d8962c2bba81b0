/*
 * Pairs a prefab with an untyped ArrayList of objects and a minimum pool size.
 */
using System.Collections;
using UnityEngine;

public struct GameElementPool
{
	/***** Fields *****/
	public int poolSizeMin;
	public GameObject prefab;
	public ArrayList objectArray;
}
