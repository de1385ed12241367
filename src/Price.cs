/*
 * Serializable coin and diamond cost; SerializeField lets Unity save and show the private fields,
 * while code uses the properties.
 */
using UnityEngine;

[System.Serializable]
public class Price {

	[SerializeField]
	private int coins;

	[SerializeField]
	private int diamonds;

	public Price(int coin, int diamonds) {
		this.coins = coin;
		this.diamonds = diamonds;
	}

	public int Coins {
		get {
			return coins;
		}

		set {
			coins = value;
		}
	}

	public int Diamonds {
		get {
			return diamonds;
		}

		set {
			diamonds = value;
		}
	}
}
