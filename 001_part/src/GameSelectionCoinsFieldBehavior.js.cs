/*
 * When the component starts, fills the background with a 20 by 20 grid of coins, each picked at
 * random from CoinPrefabs, scaled up, parented to this object and tagged for later lookup.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class GameSelectionCoinsFieldBehavior : MonoBehaviour
{
	public GameObject[] CoinPrefabs;
	public float angularVelocity = 1f;
	public float yPosition;
	public bool isBottomLayer = true;
	private GameObject selectedCoinToBeFlipped;
	public virtual void Start()
	{
		SpawnCoinsInBackground2();
	}
	public virtual void Update()
	{
	}
	public virtual void FlipCoin()
	{
	}
	public virtual void SpawnCoinsInBackground2()
	{
		int x_Max = 10*2;
		int z_Max = 5*4;
		
		GameObject coin = null;
		for (int x = 0; x < x_Max; x++)
		{
			for (int z = 0; z < z_Max; z++)
			{
				var randomIndex = UnityEngine.Random.Range(0, CoinPrefabs.Length) ;
				// Subtracting half the grid size centres it: with x_Max 20, x runs 0..19 giving X
				// from -10 to 9, likewise Z, all at height -3.
				coin = (GameObject)Instantiate(CoinPrefabs[randomIndex], new Vector3((x - x_Max / 2),-3, (z - z_Max / 2)), Quaternion.identity);
				coin.transform.localScale = new Vector3(6f, 6f, 6f);
				coin.transform.parent = transform; 
				coin.tag = "GameSelectionSceneCoin";
			}
		}
	}
}
