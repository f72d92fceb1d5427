/*
 * Handles the result of the level-unlock purchase through Google in-app billing. Start subscribes
 * to the billing events; a success stores IAP_CHECK as 1 in PlayerPrefs and loads scene 3.
 */
using UnityEngine;

public class Iap_config : MonoBehaviour
{

	public GameObject PurchaseGuns;
	public GameObject gunshop;
	public GameObject revolver;
	public GameObject guns;
	public GameObject back;
	public GameObject UseGuns;
	public GameObject MoreAppsScript;




	int IAP_CHECK = 1;

	void Start ()
	{
		GoogleIAB.purchaseSucceededEvent += successPurchase;
		GoogleIAB.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	void Update ()
	{

	}



	void successPurchase (GooglePurchase product)
	{
		print ("successPurchase");
		IAP_CHECK = 1;
		PlayerPrefs.SetInt ("IAP_CHECK", IAP_CHECK);
		Application.LoadLevel (3);

	}



	void purchaseFailedEvent (string error, int response)

	{
		print ("purchaseFailedEvent");

		// Only response code 7 also stores the unlocked flag, without changing scene.
		if (response == 7) {
			IAP_CHECK = 1;
			PlayerPrefs.SetInt ("IAP_CHECK", IAP_CHECK);

		}

	}




	public static void BuyLvl ()
	{
		Debug.Log ("Buy");
		GoogleIAB.purchaseProduct ("chemistry_unlock_levels");
	}
}
