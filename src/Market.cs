using UnityEngine;

/// <summary>
/// Store with no products: hasStoreProducts is false, so PurchaseManager never calls
/// PurchaseProduct, and loading does nothing.
/// </summary>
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

	/// <summary>
	/// Restoring finishes at once, with nothing restored.
	/// </summary>
	public void RestorePurchases()
	{
		// There is no store to ask, so the restore finishes at once with nothing restored.
		CouchGameManager.Instance.RestoreFinished("No purchases were restored.");
	}
}
