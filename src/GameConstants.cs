/*
 * Static fields readable by any script and kept across scene loads.
 */
using UnityEngine;

public static class GameConstants
{
	public static bool animalPicked;

	public static int enviormentNo = 1;
	public static bool soomlaInit = false;


}
