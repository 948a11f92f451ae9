using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for plain classes, which cannot start their own, on an object kept across scenes.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
	static CoroutineManager s_instance;

	public static CoroutineManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject obj = new GameObject("CoroutineManager");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<CoroutineManager>();
			}
			return s_instance;
		}
	}

	public void start_coroutine(object owner, string name, IEnumerator routine)
	{
		StartCoroutine(routine);
	}
}
