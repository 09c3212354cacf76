using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One place of the couch carousel: shows a couch, locked or unlocked, and reports a tap on it.
/// </summary>
public class CouchBuyContainer : MonoBehaviour
{
	public System.Action<CouchBuyContainer> Selected;

	public PurchasePreview preview;

	[HideInInspector]
	public Transform[] slots;
	[HideInInspector]
	public int slotIndex;
	[HideInInspector]
	public int productIndex;
	[HideInInspector]
	public CouchPurchaseData purchaseData;

	/// <summary>
	/// Shows the couch of data at this container's slot; a shift other than 0 slides it in from that
	/// many slots away.
	/// </summary>
	public void UpdateData(CouchPurchaseData data, int indexShift)
	{
		purchaseData = data;
		preview.lockedSprite = data.preview.lockedSprite;
		preview.unlockedSprite = data.preview.unlockedSprite;
		if(data.isPurchased)
			preview.Unlock();
		else
			preview.Lock();

		transform.position = slots[slotIndex].position;
		if(indexShift != 0)
		{
			preview.transform.localPosition = (slots[0].localPosition - slots[1].localPosition) * indexShift;
			HOTween.To(preview.transform, 0.25f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad));
		}
	}

	private void OnClick()
	{
		Selected(this);
	}
}
