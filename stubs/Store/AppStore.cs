// Stands in for the device's app store: each purchase is answered a frame later, unpaid unless a test pays.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppStore : MonoBehaviour
{
	private static AppStore s_instance;

	// Only a test turns this on; while it is off no purchase is paid.
	public bool pays = false;
	private List<string> m_paid = new List<string>();

	public static AppStore Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject obj = new GameObject("AppStore");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<AppStore>();
			}
			return s_instance;
		}
	}

	// answer gets null when paid, else the reason it was not.
	public void purchase(string product_id, Action<string> answer)
	{
		bool paid = pays;
		if (paid)
			m_paid.Add(product_id);
		Debug.Log("AppStore: " + product_id + (paid ? " paid" : " not paid"));
		StartCoroutine(next_frame(() => answer(paid ? null : "No payment was made for " + product_id)));
	}

	// Hands back each product recorded as paid.
	public void restore(Action<string> restored)
	{
		List<string> paid = new List<string>(m_paid);
		StartCoroutine(next_frame(() => paid.ForEach(restored)));
	}

	private IEnumerator next_frame(Action answer)
	{
		yield return null;
		answer();
	}
}
