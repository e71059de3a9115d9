using System;
using System.Collections.Generic;

/// <summary>
/// AOT環境で安全に使える繰り返し処理
/// </summary>
public static class AotSafe
{
	/// <summary>
	/// A plain indexed loop, so no generic enumerator is needed on AOT platforms.
	/// </summary>
	public static void ForEach<T>(IList<T> list, Action<T> action)
	{
		for (int i = 0; i < list.Count; i++)
		{
			action(list[i]);
		}
	}
}
