/*
 * Keeps one listener that survives scene loads, shows a purchase prompt for the single SKU_GAME
 * product, and reacts to the static SamsungIAPAgent events. BringInIAPPopup pauses the game,
 * blocks input, registers the camera with UIManager and shows the yes/no popup. YesButtonPressed
 * then calls PurchaseItem, or opens the store app once an attempt without billing support has set
 * showUrl. PurchaseItem depends on m_BillingSupported, which only OnBillingSupported sets, so
 * purchases cannot start until that callback arrives. Ownership and completion events for SKU_GAME
 * call GameManager.PurchaseGame, and the status messages all pass through SetMessage, where a null
 * or empty message runs the full DismissIAPPopup teardown.
 */
using UnityEngine;


public class SamsungIAPListener : MonoBehaviour {
	
	private static bool _instanceFound;
	public static SamsungIAPListener m_This = null;
	
	private bool _debug = true;
	
	private bool showUrl = false;
	
	public GameObject m_StatusBox;
	public SpriteText m_StatusText;
	
	public GameObject m_PopupBox;
	public SpriteText m_PopUpText;
	public SpriteText m_YesButtonText;
	public SpriteText m_NoButtonText;
	
	public GameObject m_InputBlocker = null;		//need this to prevent click-jacking.
	public Camera m_Camera;

	// Awake is always called when parent script is loaded
	void Awake () {
		// Both the flag and the static reference must be set for a later copy to destroy its own
		// GameObject, so the first instance keeps m_This.
		if (_instanceFound && m_This != null) {
			// Self-destruct if there's already instance of the store kit
			Destroy(gameObject);
			return;
		}
		
		_instanceFound = true;
		m_This = this;

		// Keeps this listener and its m_This reference alive across scene loads, so the store
		// callbacks still find it.
		DontDestroyOnLoad(this);

		SamsungIAP.Instance();
	}
	
	// Initialization after game starts
	void Start () {
		// Hides the blocker, status box and popup at start, so nothing shows until BringInIAPPopup
		// or SetMessage turns them on; all three must be assigned in the inspector.
		m_InputBlocker.SetActive(false);
		m_StatusBox.SetActive(false);
		m_PopupBox.SetActive(false);
	}
	
	/// <summary>
	/// Every store callback compares its sku against this value, and only a match unlocks the game.
	/// </summary>
	private string SKU_GAME = "YOUR_ITEM_ID";

	private string[] m_productIdentifiers;
	private string[] m_formattedPrices;
	private bool m_BillingSupported = false;

	/// <summary>
	/// Null and empty messages both take the full dismissal path (unpause, camera removal, input
	/// unblock). Any other message shows only the status box. It does not pause the game or
	/// register the camera with UIManager; BringInIAPPopup does those.
	/// </summary>
	private void SetMessage (string msg=null) {
		if (msg==null||msg==string.Empty) {
			DismissIAPPopup();
		}
		else
		{
			//turn on the camera
			m_Camera.enabled = true;
			//turn on the input blocker
			m_InputBlocker.SetActive(true);
			
			m_StatusBox.SetActive(true);
			m_PopupBox.SetActive(false);
			
			m_StatusText.Text = msg;
		}		
	}

	public void BringInIAPPopup()
	{
		//get the UIManager
		GameObject uiManObj = GameObject.FindWithTag("UIManager");
		UIManager uiManager = uiManObj.GetComponent<UIManager>();
		
		// The camera is added only when UIManager returns -1 for it, so calling this more than
		// once does not register it twice.
		if (uiManager.GetCameraID(this.m_Camera) == -1 )
		{
			uiManager.AddCamera(this.m_Camera, this.m_Camera.cullingMask, 100f, 0);
		}

		m_PopUpText.Text = "<stringid:48,11>";
		m_YesButtonText.Text = "<stringid:1,24>";
		m_NoButtonText.Text = "<stringid:1,25>";
		
		//Pause the game
		PlayerController.GetInstance().PauseGame(true);
		
		//get the camera
		m_Camera.enabled = true;
		m_InputBlocker.SetActive(true);
		m_PopupBox.SetActive(true);
		m_StatusBox.SetActive(false);

		// Paired with BlockInput(false) in DismissIAPPopup.
		GameManager.GetInstance().BlockInput(true);
	}

	public void DismissIAPPopup()
	{
		GameObject uiManObj = GameObject.FindWithTag("UIManager");
		UIManager uiManager = uiManObj.GetComponent<UIManager>();
		
		// Mirrors BringInIAPPopup by removing the camera only if UIManager still lists it.
		if (uiManager.GetCameraID(this.m_Camera) != -1 )
		{
			uiManager.RemoveCamera(this.m_Camera);
		}
		
		//Unpause the game
		PlayerController.GetInstance().PauseGame(false);
		
		//get the camera
		m_Camera.enabled = false;
		
		//turn off the input blocker
		m_InputBlocker.SetActive(false);
		m_StatusBox.SetActive(false);
		m_PopupBox.SetActive(false);

		// Every dismissal, whatever its cause, also resets the CalledTaxi game variable to false.
		GameVariables.GetInstance().UpdateBool(eGameVariable.CalledTaxi,false);
		GameManager.GetInstance().BlockInput(false);
	}

	/// <summary>
	/// If showUrl is false, this hides the popup and tries the purchase. If PurchaseItem has set
	/// showUrl because billing was unsupported, it opens the store app instead and leaves the popup
	/// showing.
	/// </summary>
	public void YesButtonPressed()
	{
		//Start a IAPPurchase
		if (!showUrl)
		{
			m_PopupBox.SetActive(false);
			PurchaseItem(SKU_GAME);
		}
		else
		{
			//open the samsung url
			Application.OpenURL("samsungapps://ProductDetail/com.sec.android.iap");
		}
		
		
	}
	
	public void NoButtonPressed()
	{
		// Clearing showUrl means the next Yes press tries the purchase again instead of opening
		// the store.
		showUrl = false;
		DismissIAPPopup();
	}

	public void PurchaseItem (string productIdentifier) {
		// Reads the billing flag from the singleton m_This rather than this instance. On success
		// the status message stays up until a purchase callback calls SetMessage. Otherwise the
		// popup is reused with different text.
		if ((m_This!=null)&&(m_This.m_BillingSupported)) {
			m_This.SetMessage("<stringid:48,8>");
			SamsungIAP.Instance().Purchase(productIdentifier);
		} else {
			m_PopupBox.SetActive(true);
			m_PopUpText.Text = "<stringid:48,12>";
			m_YesButtonText.Text = "<stringid:1,24>";
			m_NoButtonText.Text = "<stringid:1,25>";
			showUrl = true;
			
		}
	}

	// ------------------------------------
	// About Listeners
	// ------------------------------------

	// This event is subscribed automatically in OnEnable()
	void OnEnable () {
		// Each subscription here has a matching removal in OnDisable, so a disabled or destroyed
		// listener stops receiving the static agent events.
		SamsungIAPAgent.OnBillingSupported += OnBillingSupported;
		SamsungIAPAgent.OnSubscriptionSupported += OnSubscriptionSupported;
		SamsungIAPAgent.OnItemDataReady += OnItemDataReady;
		SamsungIAPAgent.OnOwnedItemReported += OnOwnedItemReported;
		SamsungIAPAgent.OnPurchaseCompleted += OnPurchaseCompleted;
		SamsungIAPAgent.OnPurchaseFailed += OnPurchaseFailed;
		SamsungIAPAgent.OnPurchaseCancelled += OnPurchaseCancelled;
		SamsungIAPAgent.OnItemAlreadyOwned += OnItemAlreadyOwned;
		SamsungIAPAgent.OnPurchaseCancelledByStore += OnPurchaseCancelledByStore;
		SamsungIAPAgent.OnReceiptPosted += OnReceiptPosted;
		SamsungIAPAgent.OnFailedToPostReceipt += OnFailedToPostReceipt;
	}

	// This event is removed automatically in OnDisable()
	void OnDisable () {
		SamsungIAPAgent.OnBillingSupported -= OnBillingSupported;
		SamsungIAPAgent.OnSubscriptionSupported -= OnSubscriptionSupported;
		SamsungIAPAgent.OnItemDataReady -= OnItemDataReady;
		SamsungIAPAgent.OnOwnedItemReported -= OnOwnedItemReported;
		SamsungIAPAgent.OnPurchaseCompleted -= OnPurchaseCompleted;
		SamsungIAPAgent.OnPurchaseFailed -= OnPurchaseFailed;
		SamsungIAPAgent.OnPurchaseCancelled -= OnPurchaseCancelled;
		SamsungIAPAgent.OnItemAlreadyOwned -= OnItemAlreadyOwned;
		SamsungIAPAgent.OnPurchaseCancelledByStore -= OnPurchaseCancelledByStore;
		SamsungIAPAgent.OnReceiptPosted -= OnReceiptPosted;
		SamsungIAPAgent.OnFailedToPostReceipt -= OnFailedToPostReceipt;
	}

	// Billing supported callback
	void OnBillingSupported (bool supported, string response) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnBillingSupported: "
				+"supported -> "+supported
				+", response -> "+response);
		}

		// This is the only place the flag is set. It starts false, so any purchase tried before
		// this callback takes the unsupported branch.
		m_BillingSupported = supported;
	}

	// Subscription supported callback
	void OnSubscriptionSupported (bool supported, string response) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnSubscriptionSupported: "
				+"supported -> "+supported
				+", response -> "+response);
		}
	}

	// Item data ready callback
	void OnItemDataReady () {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnItemDataReady() Fired.");
		}
	}

	// Owned list callback
	void OnOwnedItemReported (string sku) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnOwnedItemReported("+sku+") Fired.");
		}
		
		// Ownership reported by the store unlocks the game directly, without touching the popup or
		// status UI.
		if(sku == SKU_GAME){
			//owner of game
			GameManager.GetInstance().PurchaseGame();
		}
	}

	// Purchase callbacks
	void OnPurchaseCompleted (SamsungIAPReceipt receipt) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnPurchaseCompleted Fired. { "
				+"\nsku -> "+receipt.sku
				+", \npurchaseTime -> "+receipt.purchaseTime
				+", \norderId -> "+receipt.orderId
				+", \npurchaseToken -> "+receipt.purchaseToken
				+", \npurchaseState -> "+receipt.purchaseState
				+", \npackageName -> "+receipt.packageName
				+", \noriginalJson -> "+receipt.originalJson
				+", \ndeveloperPayload -> "+receipt.developerPayload
				+" }");
		}
		
		// Both branches end in DismissIAPPopup, because string.Empty and the default null are
		// treated the same. Only SKU_GAME also unlocks the game.
		if(receipt.sku == SKU_GAME){
			//unlock the game
			GameManager.GetInstance().PurchaseGame();
			
			SetMessage(string.Empty);
		}else{
			SetMessage();
		}
	}
	// Purchase failed callback
	void OnPurchaseFailed (string sku, string err) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnPurchaseFailed Fired. "
				+"sku -> "+sku
				+", err -> "+err);
		}
		
		//display the error message.
		if (sku == SKU_GAME){
			// Shows the error string in the status box while the game stays paused. Failures for
			// other SKUs leave the UI as it is.
			SetMessage(err);
		}
	}
	// Canceled callbacks
	void OnPurchaseCancelled (string sku) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnPurchaseCancelled Fired. "
				+"sku -> "+sku);
		}
	
		
	}
	
	void OnItemAlreadyOwned (string sku) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnItemAlreadyOwned"+"("+sku+") Fired.");
		}
		
		// Handled the same way as OnOwnedItemReported: the game is unlocked, but the UI is not
		// dismissed.
		if(sku == SKU_GAME){
			//owner of game
			GameManager.GetInstance().PurchaseGame();
		}
	}
	
	void OnPurchaseCancelledByStore (string sku) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnPurchaseCancelledByStore: "
				+"sku -> "+sku);
		}
	}
	
	// Purchase receipt posted callbacks
	void OnReceiptPosted (string response) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnReceiptPosted Fired. "
				+"Server Response: "+response);
		}
	}
	// Failed to posted receipt
	void OnFailedToPostReceipt (string err) {
		if (_debug) {
			Debug.Log(GetType()+" - "+"OnFailedToPostReceipt Fired. "
				+"Err: "+err);
		}
	}
	
}
