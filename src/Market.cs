using UnityEngine;

public class Market: IMarket
{
	public Market(){}

	public string productIDUnlimitedRetries
	{
		get{return string.Empty;}
	}

	public bool hasStoreProducts
	{
		get
		{
			return false;
		}
	}

	public void InitStorePurchaseLoad()
	{

	}

	public void PurchaseProduct(string productIDString)
	{

	}

	public void RestorePurchases()
	{

	}
}
