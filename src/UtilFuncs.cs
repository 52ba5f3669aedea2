/*
 * Static helpers: WrapIndex folds any integer into the inclusive range min..max, and LookAt2D
 * rotates about Z so +Y faces a direction.
 */
using UnityEngine;

public class UtilFuncs : MonoBehaviour
{
	public static int WrapIndex (int val, int min, int max)
	{
		int len = max - min + 1;
		if (val < min)
			val += len * ((min - val) / len + 1);
		return min + (val - min) % len;
	}

	public static Quaternion LookAt2D (Vector3 dir)
	{
		float angle = Mathf.Rad2Deg * Mathf.Atan2 (dir.y, dir.x);
		Quaternion q = Quaternion.AngleAxis (-90.0f + angle, Vector3.forward);
		return q;
	}
}
