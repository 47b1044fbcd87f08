using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// This is not used by the spawn pool system but may be useful when using it as an
	/// internal library (not recommended). Used in conjunction with PoolManager.
	/// Contains helper methods normally not included by default. Ex. SetActive()
	/// </summary>
	public static class PoolManagerUtils
	{
#if !UNITY_3_5
			internal static void SetActive (GameObject obj, bool state)
			{
				obj.SetActive(state);
			}

			internal static bool activeInHierarchy(GameObject obj)
			{
				return obj.activeInHierarchy;
			}
#else
		internal static void SetActive (GameObject obj, bool state)
		{
			obj.SetActiveRecursively (state);
		}

		internal static bool activeInHierarchy(GameObject obj)
		{
			return obj.active;
		}
#endif


	}
}
