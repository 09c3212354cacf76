/*
 * Drives the couch shop screen: it fills the buy containers from the purchase manager's product
 * data, rotates products so the tapped one lands in slot SELECTED_SLOT_INDEX, and switches the
 * labels between purchase info and a ready-to-start prompt. Purchase callbacks from
 * CouchPurchaseData run unlock animations and rebuild the containers. Message-manager events hide
 * or restore the labels. While the game manager's cooldown is above zero, Update rewrites the
 * countdown each frame and gates the start area. Initialize must run before the screen is disabled
 * or handles a message, since it builds the label list those paths iterate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CouchBuyScreen : CouchGameScreen
{
	/// <summary>
	/// Slot that the selected product is rotated into; HandleContainerSelected shifts every
	/// container by this value minus the tapped slot.
	/// </summary>
	public const int SELECTED_SLOT_INDEX = 3;

	[HideInInspector]
	public CouchPurchaseData selectedCouchData;

	// Couch Buy Containers
	public CouchBuyContainer[] containers;

	// Slot transforms
	public Transform[] slots;

	// Purchase UI Parent
	public UIPanel purchaseUI;

	
	// Screen Data
	public UITexture leftArea;
	public UIButton startArea;

	public UILabel titleText;
	public UILabel descriptionText;
	public UILabel priceText;
	public UILabel tapToBuyText;
	public UILabel unlockText;
	public UILabel coolDownText;
	public UILabel tapToStartText;

	/// <summary>
	/// Products shown in the containers, in AvailableProducts order. Container i shows entry i
	/// modulo the count, so entries repeat when containers outnumber products.
	/// </summary>
	List<LocalProductIdentifier> m_displayableProductIDs;

	/// <summary>
	/// Bit set of DisableType values passed to EnableObject; the start area is usable only when the
	/// resulting bits are all clear.
	/// </summary>
	int m_startAreaDisableTypes = 0;

	enum DisableType
	{
		MISC		= 1 << 0,
		COOLDOWN	= 1 << 1,
	}

	public override void Initialize ()
	{
		base.Initialize();
		// Every label the screen hides at once, on disable or when a message shows.
		m_screenText = new List<UILabel>();
		m_screenText.Add(titleText);
		m_screenText.Add(descriptionText);
		m_screenText.Add(priceText);
		m_screenText.Add(tapToBuyText);
		m_screenText.Add(unlockText);
		m_screenText.Add(coolDownText);
		m_screenText.Add(tapToStartText);

		CouchGameScreen.ResizeUI(purchaseUI.transform);

		PopulateProducts();
	}


	/// <summary>
	/// Rebuilds the product list and reassigns each container's slot, product index, selection
	/// handler and data. It is rerun after unlimited retries is bought, because that product then
	/// drops out of the list. Purchase callbacks are hooked only on products not yet owned.
	/// </summary>
	void PopulateProducts()
	{
		if(m_displayableProductIDs != null)
			m_displayableProductIDs.Clear();

		// Get displayable products
		m_displayableProductIDs = new List<LocalProductIdentifier>();
		foreach(LocalProductIdentifier product in PurchaseManager.Instance.AvailableProducts)
		{
			// Skip the purchased unlimited retries product
			if(product == LocalProductIdentifier.UNLIMITED_RETRIES && !PurchaseManager.Instance.LocalPurchaseData[product].isPurchased)
			{
				m_displayableProductIDs.Add(product);
			}
			else
			if(product != LocalProductIdentifier.UNLIMITED_RETRIES)
			{
				m_displayableProductIDs.Add(product);
			}
		}

		// Loop through the containers and set up
		for(int i = 0; i < containers.Length; i++)
		{
			// Example: with 3 products and 7 containers, container 4 gets product 4 % 3 = 1.
			CouchPurchaseData purchaseData 	= PurchaseManager.Instance.LocalPurchaseData[m_displayableProductIDs[i % m_displayableProductIDs.Count]];
			if(!purchaseData.isPurchased)
			{
				purchaseData.PurchaseSuccessCallback 	= HandlePurchaseSuccess;
				purchaseData.PurchaseFail				= HandlePurchaseFail;
			}

			containers[i].slots			= slots;
			containers[i].slotIndex		= i;
			containers[i].productIndex	= i % m_displayableProductIDs.Count;
			containers[i].Selected 		= HandleContainerSelected;

			// Passes shift 0 here, unlike the rotation in HandleContainerSelected, which passes
			// its nonzero shift.
			containers[i].UpdateData(purchaseData, 0);
		}
	}

	/// <summary>
	/// Shows the tapped product's info, then rotates all containers so it sits in
	/// SELECTED_SLOT_INDEX. A tap on that slot only refreshes the labels.
	/// </summary>
	void HandleContainerSelected(CouchBuyContainer selectedContainer)
	{
		PurchaseManager purchaseManager = PurchaseManager.Instance;

		selectedCouchData = selectedContainer.purchaseData;
		if(selectedCouchData.isPurchased)
		{
			Debug.Log("SHOW READY START");
			ShowReadyToStart();
		}
		else
		{
			Debug.Log("SHOW PURCHASE INFO");
			ShowPurchaseInfo(selectedCouchData);
			
		}

		// Example: with 4 products and tapped slot 5, 3 - 5 = -2, which wraps by adding 4 to give
		// a shift of 2. The wrap uses the product count, not the container count.
		int indexShift = SELECTED_SLOT_INDEX - selectedContainer.slotIndex;
		while(indexShift < 0)
			indexShift += m_displayableProductIDs.Count;

		Debug.Log("indexShift: " + indexShift);

		if(indexShift == 0)
			return;

		for(int i = 0; i < containers.Length; i++)
		{
			// Each container steps back by the shift and wraps once if negative: product 1 shifted
			// by 2 gives -1, then 4 - 1 = 3.
			int index = containers[i].productIndex - indexShift;
			if(index < 0)
				index = m_displayableProductIDs.Count + index;

			CouchPurchaseData purchaseData 	= purchaseManager.LocalPurchaseData[m_displayableProductIDs[index]];
			containers[i].productIndex = index;
			containers[i].UpdateData(purchaseData, indexShift);
		}
	}

	/// <summary>
	/// Runs the selection path for the first container showing productID. If no container shows it,
	/// nothing changes.
	/// </summary>
	void ForceSelection(LocalProductIdentifier productID)
	{
		for(int i = 0; i < containers.Length; i++)
		{
			if(containers[i].purchaseData.productID == productID)
			{
				HandleContainerSelected(containers[i]);
				break;
			}

		}
	}


	/// <summary>
	/// Hides the purchase labels and offers to start with the selected couch; used when the
	/// selected product is owned.
	/// </summary>
	void ShowReadyToStart()
	{
		tapToStartText.text = "Tap Here To Start\nWith " + selectedCouchData.productName;
		tapToStartText.gameObject.SetActive(true);
		titleText.gameObject.SetActive(false);
		descriptionText.gameObject.SetActive(false);
		priceText.gameObject.SetActive(false);
		tapToBuyText.gameObject.SetActive(false);
		unlockText.gameObject.SetActive(false);
		coolDownText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills the title and description from the product, shows the price label empty and hides the
	/// buy prompt. The cooldown label is only turned on here, never off, so callers hide it
	/// themselves when needed.
	/// </summary>
	void ShowPurchaseInfo(CouchPurchaseData purchaseData)
	{
		// set text
		titleText.text = purchaseData.productName;
		titleText.gameObject.SetActive(true);

		descriptionText.text = purchaseData.description;
		descriptionText.gameObject.SetActive(true);

		priceText.text = string.Empty;

		tapToBuyText.gameObject.SetActive(false);

		priceText.gameObject.SetActive(true);

		// If has unlimited retries - dont show message.
		if(PurchaseManager.Instance.LocalPurchaseData[LocalProductIdentifier.UNLIMITED_RETRIES].isPurchased || 
		   purchaseData.productID == LocalProductIdentifier.UNLIMITED_RETRIES)
		{
			unlockText.gameObject.SetActive(false);
		}
		else
		{
			unlockText.gameObject.SetActive(true);
		}

		tapToStartText.gameObject.SetActive(false);
		if(CouchGameManager.Instance.CoolDownTime > 0f)
		{
			coolDownText.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// Handles the start area pressed.
	/// </summary>
	public void HandleStartAreaPressed()
	{
		// A tap while a message is visible only dismisses it, so the same tap never also starts
		// the game or opens the feature screen.
		if(MessageManager.Instance.MessageVisible)
		{
			MessageManager.Instance.ClearMessages();
			return;
		}


		if(selectedCouchData.isPurchased)
		{
			// go to start
			CouchGameManager.Instance.GameStart();
		}
		else
		{
			CouchGameManager.Instance.ShowFeatureScreen();
		}
	}

	/// <summary>
	/// Runs when a product is bought. On a visible screen it plays the one-second unlock sequence.
	/// Otherwise the previews unlock at once and the containers are rebuilt for the changed product
	/// list.
	/// </summary>
	void HandlePurchaseSuccess(CouchPurchaseData purchaseData)
	{	
		tapToStartText.text = string.Empty;
		unlockText.text = string.Empty;
		if(isEnabled){
			StartCoroutine(PurchaseUnlockSequence(purchaseData, 1f));
			MessageManager.Instance.ClearMessages();
		}else{
			UpdatePreviewContainers(purchaseData);
			PopulateProducts();
		}

	}

	/// <summary>
	/// Unlocks every container preview showing that product, since one product can appear in
	/// several containers.
	/// </summary>
	void UpdatePreviewContainers(CouchPurchaseData purchaseData, float duration = 0f)
	{
		foreach(CouchBuyContainer container in containers)
		{
			if(container.purchaseData.productID == purchaseData.productID)
			{
				Debug.Log("[CouchBuyScreen HandlePurchaseSuccess]: productID Unlock " + purchaseData.productID);
				container.preview.Unlock(duration);
			}
		}
	}

	/// <summary>
	/// Waits for the preview animation before changing labels. Buying unlimited retries removes
	/// that product from the list, so the containers are rebuilt and the first BIG_RED container is
	/// selected; any other purchase shows the start prompt.
	/// </summary>
	IEnumerator PurchaseUnlockSequence(CouchPurchaseData purchaseData, float duration)
	{
		UpdatePreviewContainers(purchaseData, duration);

		yield return new WaitForSeconds(duration);

		if(purchaseData.productID == LocalProductIdentifier.UNLIMITED_RETRIES)
		{
			PopulateProducts();
			ForceSelection(LocalProductIdentifier.BIG_RED);
		}
		else
		{
			ShowReadyToStart();
		}
		// Called with COOL_DOWN_SECONDS after either branch.
		CouchGameManager.Instance.DecrementCoolDown(CouchGameManager.COOL_DOWN_SECONDS);

		yield return null;
	}

	void HandlePurchaseFail()
	{
		Debug.Log("[BuyScreen] PURCHASE FAIL");
	}

	/// <summary>
	/// Shows or hides the whole screen. Enabling picks a selection: UNLIMITED_RETRIES during a
	/// cooldown, otherwise the last selected couch, or BIG_RED on first use. It also subscribes to
	/// message and cooldown events. Disabling removes those handlers and hides every label and the
	/// start collider.
	/// </summary>
	public override void Enable (bool enable)
	{
		isEnabled = enable;
		for(int i = 0; i < containers.Length; i++)
			containers[i].gameObject.SetActive(isEnabled);

		tapToStartText.gameObject.SetActive(isEnabled);
		purchaseUI.gameObject.SetActive(isEnabled);
		this.gameObject.SetActive(isEnabled);

		if(isEnabled)
		{
			startArea.collider.enabled = true;
			if(CouchGameManager.Instance.CoolDownTime > 0f)
			{
				coolDownText.gameObject.SetActive(true);
				CouchGameManager.Instance.CoolDownComplete += HandleCoolDownComplete;
				ForceSelection(LocalProductIdentifier.UNLIMITED_RETRIES);
			}
			else
			{
				coolDownText.gameObject.SetActive(false);
				if(selectedCouchData == null)
					ForceSelection(LocalProductIdentifier.BIG_RED);
				else
					ForceSelection(selectedCouchData.productID);
			}

			MessageManager.Instance.ClearMessages += HandleClearMessages;
			MessageManager.Instance.Message += HandleMessage;
		}
		else
		{
			CouchGameManager.Instance.CoolDownComplete -= HandleCoolDownComplete;
			MessageManager.Instance.ClearMessages -= HandleClearMessages;
			MessageManager.Instance.Message -= HandleMessage;
			startArea.collider.enabled = false;
			foreach(UILabel label in m_screenText)
				label.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets or clears disableType's bit in the flags it was given, and enables the object only when
	/// no bit remains. Example: flags 0 with COOLDOWN disabled gives 2, so the object turns off;
	/// enabling gives 0. An object with a BoxCollider stays visible and only loses input; any other
	/// object is deactivated.
	/// </summary>
	private void EnableObject(GameObject gameObject, bool isEnabled, int disableTypeFlags, DisableType disableType)
	{
		if(isEnabled)
			disableTypeFlags &= ~(int)disableType;
		else
			disableTypeFlags |= (int)disableType;

		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		if(boxCollider)
			boxCollider.enabled = disableTypeFlags == 0;
		else
			gameObject.SetActive(disableTypeFlags == 0);
	}


	/// <summary>
	/// Restores the labels after a message closes, matching the selected product's state. The
	/// cooldown label returns only while a cooldown runs.
	/// </summary>
	public void HandleClearMessages()
	{
		if(selectedCouchData.isPurchased)
		{
			tapToStartText.gameObject.SetActive(true);
			titleText.gameObject.SetActive(false);
			descriptionText.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			tapToBuyText.gameObject.SetActive(false);
			coolDownText.gameObject.SetActive(false);		
			
		}
		else
		{
			tapToStartText.gameObject.SetActive(false);
			titleText.gameObject.SetActive(true);
			descriptionText.gameObject.SetActive(true);
			priceText.gameObject.SetActive(true);
			tapToBuyText.gameObject.SetActive(true);
			coolDownText.gameObject.SetActive(CouchGameManager.Instance.CoolDownTime > 0f);		
			// If has unlimited retries - dont show message.
			if(selectedCouchData.productID == LocalProductIdentifier.UNLIMITED_RETRIES)
			{
				unlockText.gameObject.SetActive(false);
			}
			else
			{
				unlockText.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides every screen label so the message shows alone.
	/// </summary>
	public void HandleMessage(string message)
	{
		foreach(UILabel label in m_screenText)
		{
			label.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refreshes the countdown each frame while the screen is visible and cooling down; the value
	/// itself lives in the game manager.
	/// </summary>
	void Update()
	{
		if(isEnabled && CouchGameManager.Instance.CoolDownTime > 0f)
		{
			RefreshCoolDown(CouchGameManager.Instance.CoolDownTime);
		}
	}

	void RefreshCoolDown(float coolDownTime)
	{
		// Only the minutes and seconds fields are shown: 125 seconds reads 02:05, and 3700 seconds
		// reads 01:40 because hours are dropped.
		System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(coolDownTime);
		string coolDownDisplayText = timeSpan.Minutes.ToString("D2") + ":" + timeSpan.Seconds.ToString("D2");

		// An owned couch can't start until the cooldown ends, so the start area is blocked and the
		// prompt carries the timer. An unowned one keeps the start area for the feature screen and
		// puts the timer in the cooldown label.
		if(selectedCouchData.isPurchased)
		{
			EnableObject(startArea.gameObject, false, m_startAreaDisableTypes, DisableType.COOLDOWN);
			tapToStartText.text = "Ouchies take time to heal.\n\nRetry again in " + coolDownDisplayText;
		}
		else
		{
			EnableObject(startArea.gameObject, true, m_startAreaDisableTypes, DisableType.COOLDOWN);
			coolDownText.text = "All ouchies healed in: " + coolDownDisplayText;
		}
	}

	/// <summary>
	/// Unsubscribes itself so it runs once per subscription, frees the start area, and restores the
	/// normal labels for the selected product.
	/// </summary>
	void HandleCoolDownComplete()
	{
		CouchGameManager.Instance.CoolDownComplete -= HandleCoolDownComplete;

		EnableObject(startArea.gameObject, true, m_startAreaDisableTypes, DisableType.COOLDOWN);

		if(selectedCouchData.isPurchased)
		{
			ShowReadyToStart();
		}
		else
		{
			ShowPurchaseInfo(selectedCouchData);
			coolDownText.gameObject.SetActive(false);		
		}
	}
}
