// Stand-in for the iTween animation plug-in: shakes and paths move nothing on a screen that is not
// drawn, so these calls only keep the callers' contract.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
	}

	public static void Stop(GameObject target, string type)
	{
	}
}

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
}
