/*
 * Gives each object an integer id on first request, starting at 1 and counting up, and returns
 * that same id later by matching live weak references by reference identity.
 */
using System.Collections.Generic;
using System.Linq;

public static class Id
{
	private static int id = 0;
	private static Dictionary<System.WeakReference, int> map = new Dictionary<System.WeakReference, int>();

	public static int GetId(this object ob)
	{
		var key = map.Keys.FirstOrDefault(a => a.IsAlive && a.Target == ob);
		if (key != null)
		{
			return map[key];
		}
		else
		{
			map[new System.WeakReference(ob)] = id += 1;

			return id;
		}
	}
}
