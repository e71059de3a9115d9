// What each prefab file would hold: the components and named children the game looks up after it
// instantiates the prefab. Prefab files are engine assets and are not written.
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		public static void Fill(string path, GameObject prefab)
		{
		}
	}
}
