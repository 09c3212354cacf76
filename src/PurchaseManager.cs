/*
 * Keeps the set of sellable products, their loaded data assets and which ones are owned, stored as
 * one bit per product in a PlayerPrefs integer. Init must run before LocalPurchaseData is used: it
 * loads the assets and replays saved ownership through each asset's purchase handler. Purchase
 * requests finish at once in the editor. Elsewhere they check the network, show a message and pass
 * the product string to the market object, leaving the data pending. Owning any couch also grants
 * unlimited retries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public sealed class PurchaseManager {
    // PlayerPref Key
    private static string SAVED_PURCHASES_KEY = "pc_loadletter";
    public event Action SetInfiniteRetries;
    public Action LocalPurchaseDataLoaded;

    private static readonly PurchaseManager _instance 		= new PurchaseManager();
    private static readonly IMarket _market 		= new Market();

    private List<LocalProductIdentifier> m_availableProducts;
    private Dictionary<LocalProductIdentifier, CouchPurchaseData> m_localPurchaseData;
    private CouchPurchaseData m_pendingPurchaseData;

    private PurchaseManager(){
        m_availableProducts = new List<LocalProductIdentifier>();
        m_availableProducts.Add(LocalProductIdentifier.BIG_RED);
        m_availableProducts.Add(LocalProductIdentifier.SUPER_COUCH);
        m_availableProducts.Add(LocalProductIdentifier.DIRTY_PIG);
        m_availableProducts.Add(LocalProductIdentifier.UNLIMITED_RETRIES);

		// Init Local Saved Product Keys
        if(!PlayerPrefs.HasKey(SAVED_PURCHASES_KEY))
        {
            // The first run seeds the mask with bits 0 and 3 set (value 9). Each product's bit
            // sits at the position of its enum value, so the products with those two enum values
            // start owned.
            PlayerPrefs.SetInt(SAVED_PURCHASES_KEY, (1 << 0) | (0 << 1) | (0 << 2) | (1 << 3));
            PlayerPrefs.Save();
        }
    }

    public static PurchaseManager Instance {
        get{
            return _instance;
        }
    }

    public List<LocalProductIdentifier> AvailableProducts
    {
        get {return m_availableProducts;}
    }

    public Dictionary<LocalProductIdentifier, CouchPurchaseData> LocalPurchaseData
    {
        get {return m_localPurchaseData;}
    }

	public bool HasStoreProducts
	{
		get{return _market.hasStoreProducts;}
	}

	public CouchPurchaseData PendingPurchaseData
	{
		get{return m_pendingPurchaseData;}
	}

    /// <summary>
    /// Maps a product to its store identifier. Unlimited retries comes from the market object, and
    /// unmatched identifiers get a fallback string.
    /// </summary>
    public static string GetProductIDString(LocalProductIdentifier identifier)
    {
		switch(identifier)
		{
		case LocalProductIdentifier.BIG_RED:
			return "com.example.couchgame.couchbigred";
		case LocalProductIdentifier.SUPER_COUCH:
			return "com.example.couchgame.couch.supercouch";
		case LocalProductIdentifier.DIRTY_PIG:
			return "com.example.couchgame.couch.dirtypig";
		case LocalProductIdentifier.UNLIMITED_RETRIES:
			return _market.productIDUnlimitedRetries;
		case LocalProductIdentifier.GREEN_COUCH:
			return "com.example.couchgame.couch.greencouch";
		default:
			return "com.something.went.wrong";
		}
    }

    public void Init()
    {
		m_localPurchaseData = new Dictionary<LocalProductIdentifier, CouchPurchaseData>();
		
		// Loads every asset under a Resources folder named Purchase and casts each to
		// CouchPurchaseData. Only assets whose productID is in the available list are kept, and a
		// second asset with the same ID makes Dictionary.Add throw.
		UnityEngine.Object[] localPurchases = Resources.LoadAll("Purchase");
		
		foreach(UnityEngine.Object localPurchase in localPurchases)
		{
			CouchPurchaseData purchaseData = (CouchPurchaseData)localPurchase;
			if(m_availableProducts.IndexOf(purchaseData.productID) != -1)
			{
				m_localPurchaseData.Add(purchaseData.productID, purchaseData);
			}
		}
		
		CheckForCompletedPurchases();
    }

    private void CheckForCompletedPurchases()
    {
        // Example: a stored 9 marks the products whose enum values are 0 and 3 as owned. Every
        // available product needs a loaded asset, or the dictionary lookup throws.
        int purchaseData = PlayerPrefs.GetInt(SAVED_PURCHASES_KEY);
        foreach(LocalProductIdentifier productID in m_availableProducts)
        {
            int shift 		= (int)productID;
            int isPurchased = (purchaseData >> shift) & 1;
            if(isPurchased == 1){
                // Goes through the normal success path, so any PurchaseSuccessCallback already
                // attached fires here too.
                m_localPurchaseData[productID].HandlePurchaseSuccessful();
            }
        }
        LocalPurchaseDataLoaded();
    }

    public void InitStorePurchaseLoad()
    {
        _market.InitStorePurchaseLoad();
    }

    public void RestorePurchases()
    {
        _market.RestorePurchases();
    }

    /// <summary>
    /// Records the request as pending. In the editor it is granted at once, including the
    /// unlimited-retries bonus, and saved; the pending field then stays set until
    /// ClearPendingPurchaseData.
    /// </summary>
    public void RequestPurchaseProduct(CouchPurchaseData couchPurchaseData)
    {
        m_pendingPurchaseData = couchPurchaseData;

        if(Application.isEditor)
        {
            m_pendingPurchaseData.HandlePurchaseSuccessful();
            CheckForUnlimitedRetryUnlock(m_pendingPurchaseData);

			int purchaseData 	= PlayerPrefs.GetInt(SAVED_PURCHASES_KEY);

			int shift 			= (int)(couchPurchaseData.productID);
			// Masking keeps the shift within 0 to 31, the bit range of an int.
			purchaseData 		|= 1 << (shift & 31);

			PlayerPrefs.SetInt(SAVED_PURCHASES_KEY, purchaseData);
			PlayerPrefs.Save();

            return;
        }

		Debug.Log("[RequestPurchaseProduct]: " + m_pendingPurchaseData.productID);

        // Check for network
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            MessageManager.Instance.Message("No network available!\nTry again later.");
            m_pendingPurchaseData = null;
            return;
        }

		Debug.Log("[RequestPurchaseProduct]: isPurchased " + m_pendingPurchaseData.isPurchased + " | " + m_pendingPurchaseData.productID + " | " + GetProductIDString(m_pendingPurchaseData.productID));

        MessageManager.Instance.Message("Connecting to App Store...");

		// If the market has no products, the pending data stays set and only a timed message
		// shows.
		if(HasStoreProducts)
		{
        	_market.PurchaseProduct(GetProductIDString(m_pendingPurchaseData.productID));
		}
		else
		{
			Debug.LogError("Unable to locate store products!");
			MessageManager.Instance.TimedMessage("Unable to locate store products!", 2f);
		}
    }

    public void ClearPendingPurchaseData(){
        m_pendingPurchaseData = null;
    }

    /// <summary>
    /// Sets the product's bit in the saved mask and saves at once; bits already set are kept.
    /// </summary>
    public void SavePurchaseLocally(LocalProductIdentifier productID)
    {
        int purchaseData = PlayerPrefs.GetInt(SAVED_PURCHASES_KEY);

        int shift        = (int)productID;
        purchaseData     |= 1 << (shift&31);

        PlayerPrefs.SetInt(SAVED_PURCHASES_KEY, purchaseData);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keeps only digits and points from the price text and sends the result as an integer: "120
    /// kr" gives 120. Anything int.TryParse rejects, including a kept point such as "1.99", sends
    /// 0.
    /// </summary>
    public void DispatchPurchaseAnalytics(LocalProductIdentifier productID, string price)
    {
        // filter string to get value
        string strippedPrice = string.Empty;
        for(int i = 0; i < price.Length; i++)
        {
            char currentChar = price[i];
            switch(currentChar)
            {
            case '.':
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                strippedPrice += currentChar;
                break;
            }
        }

        int value = 0;
        if(!int.TryParse(strippedPrice, out value))
        {
            value = 0;
        }  

        AnalyticsManager.instance.PurchaseFunnelSuccess(productID.ToString(), value);
    }

    /// <summary>
    /// Buying another product grants unlimited retries if not yet owned, saving its bit and raising
    /// SetInfiniteRetries. Buying unlimited retries itself only raises the event.
    /// </summary>
    public void CheckForUnlimitedRetryUnlock(CouchPurchaseData couchPurchaseData)
    {
        if(couchPurchaseData.productID != LocalProductIdentifier.UNLIMITED_RETRIES)
        {
            CouchPurchaseData urPurchaseData = Instance.LocalPurchaseData[LocalProductIdentifier.UNLIMITED_RETRIES];
            if(!urPurchaseData.isPurchased)
            {
                urPurchaseData.HandlePurchaseSuccessful();
                SavePurchaseLocally(urPurchaseData.productID);
                SetInfiniteRetries();
            }
        }
        else
        {
            SetInfiniteRetries();
        }
    }
}
