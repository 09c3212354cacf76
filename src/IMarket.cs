/// <summary>
/// The app store behind PurchaseManager.
/// </summary>
public interface IMarket
{
	string productIDUnlimitedRetries { get; }
	bool hasStoreProducts { get; }
	void InitStorePurchaseLoad();
	void PurchaseProduct(string productIDString);
	void RestorePurchases();
}
