/*
 * Holds one product's store text, price, lives and preview as an asset. Only
 * HandlePurchaseSuccessful sets isPurchased, and it then passes the asset to
 * PurchaseSuccessCallback if one is set.
 */
using UnityEngine;
using System;

public class CouchPurchaseData : ScriptableObject
{
	public Action<CouchPurchaseData> PurchaseSuccessCallback;
	public Action PurchaseFail;

	public bool 	isPurchased	{ get; private set; }
	public PurchasePreview preview;
	public PlayerCouch gameCouch;

	public LocalProductIdentifier 	productID;
	public string 					productName;
	public string 					description;
	public string 					price;
	public int 						lives;
	public void HandlePurchaseSuccessful()
	{
		isPurchased = true;

		if(PurchaseSuccessCallback != null)
			PurchaseSuccessCallback(this);
	}
}
