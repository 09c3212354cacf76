/// <summary>
/// The selected couch's name and description, with the button that buys it.
/// </summary>
public class FeatureScreen : CouchGameScreen
{
	public CouchBuyScreen buyScreen;
	public UILabel titleText;
	public UILabel descriptionText;

	public override void Enable(bool enable)
	{
		base.Enable(enable);
		if(enable)
		{
			titleText.text = buyScreen.selectedCouchData.productName;
			descriptionText.text = buyScreen.selectedCouchData.description;
		}
	}

	public void HandleBuy()
	{
		PurchaseManager.Instance.RequestPurchaseProduct(buyScreen.selectedCouchData);
		HandleClose();
	}

	public void HandleClose()
	{
		TransitionOut(TransitionOutType.OUT_TO_TOP, 0.15f, 0);
	}
}
