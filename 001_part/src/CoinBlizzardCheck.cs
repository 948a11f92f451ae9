/*
 * Marks coins touching this collider as flat or not from their x rotation, and clears the mark
 * when they leave.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CoinBlizzardCheck
		:MonoBehaviour {
	
public virtual void OnCollisionStay (Collision collision) {
	Coin Ccoin = default(Coin);
	if (collision.gameObject.name.Contains("Coin")) Ccoin = (Coin) collision.gameObject.GetComponent(typeof(Coin));
	if (Ccoin && Ccoin.m_coin_type != 9) {
		// An Euler x between 80 and 100, or between 260 and 280, counts as flat. For example, 95
		// is flat and 45 is not. Type 9 coins are never updated here.
		if ((collision.transform.eulerAngles.x > 260 && collision.transform.eulerAngles.x < 280) || (collision.transform.eulerAngles.x > 80 && collision.transform.eulerAngles.x < 100)) {
			Ccoin.m_is_flat_on_ground = true;
		}
		else {
			Ccoin.m_is_flat_on_ground = false;
		}
	}
}

public virtual void OnCollisionExit (Collision collision) {
	if (collision.gameObject.name.Contains("Coin")) {
		Coin Ccoin = (Coin) collision.gameObject.GetComponent(typeof(Coin));
		if (Ccoin) Ccoin.m_is_flat_on_ground = false;
	}
}

public virtual void Main () {
}
}
