using UnityEngine;
using System;
using System.Collections.Generic;

public class CK_LoadData : MonoBehaviour {

	/// <summary>
	/// Loads the data of T.
	/// </summary>
	/// <returns>The load data.</returns>
	/// <param name="path">Path.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T f_LoadData<T> (string path) where T : UnityEngine.Object{ 
		return Resources.Load (path) as T;
	}

	public static void  f_LoadData<T> (List<T> ml_List, string path) where T : UnityEngine.Object
	{ 
		// Adds every asset of type T found under path; an empty result leaves the list as it was.
		T[] _loadlist = Resources.LoadAll<T> (path);
		for (int i = 0; i < _loadlist.Length; i++)
		ml_List.Add (_loadlist [i]);
	}

	public static void  f_LoadData<T> (T[] ml_List  , string path) where T : UnityEngine.Object
	{ 
		// The loaded array is not copied into ml_List.
		T[] _loadlist = Resources.LoadAll<T> (path);
	}

}
