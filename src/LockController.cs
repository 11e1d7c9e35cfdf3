/*
 * Tracks whether a shop item is owned through a PlayerPrefs key built from prefix plus id, where 1
 * means owned. OnEnable refreshes the price label and lock image. Purchased deducts the price from
 * TotalCoins, floors it at 0, and marks the item owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockController : MonoBehaviour
{
	public int price;
	public Text priceText;
	private int totalCoins;
	public GameObject lockImage;
	public bool isLock;
	public string prefix;
	public int id;


	void OnEnable (){
		
		totalCoins = PlayerPrefs.GetInt ("TotalCoins");
		if (price <= 0) {
			// Free items are stored as owned here, so the check below unlocks them.
			PlayerPrefs.SetInt (prefix + id, 1);
		}
		priceText.text = price.ToString ();
		
		int lockValue = PlayerPrefs.GetInt (prefix + id);
		if (lockValue == 0) {	
			Unlock(true);
		
		} else {		
			Unlock(false);

		}
	}

	public void Purchased(){
		totalCoins = PlayerPrefs.GetInt ("TotalCoins");
		totalCoins = totalCoins - price;
		if (totalCoins <= 0) {
			totalCoins = 0;
		}
		PlayerPrefs.SetInt ("TotalCoins",totalCoins);
		Debug.Log("prefix " + prefix + " id " + id);
		PlayerPrefs.SetInt (prefix + id, 1);		
		Unlock(false);		
	}

	
	  void Unlock(bool u){
		isLock = u;
		lockImage.SetActive(u);
	}
}
