using UnityEngine;
using System.Collections;


/// <summary>
/// Singleton that receives the billing plugin's callbacks and passes them on as static events, so
/// listeners need no reference to the instance.
/// </summary>
public class IABAndroidManager : MonoBehaviour 
{
	public static IABAndroidManager m_pIns;
	public bool m_bOpenIABPlugin = false;
	#region events
	
	// Fired when the billing service connection is lost or setup fails
	public static event System.Action<bool> billingSupportedEvent;
	
	// Fired when a new purchase is made
	public static event System.Action<string,string> purchaseSucceededEvent;
	
	// Fired when the purchase signature is verified
	public static event System.Action<Hashtable> purchaseSignatureVerifiedEvent;
	
	// Fired when a purchase is cancelled by the user or system
	public static event System.Action<string, string> purchaseCancelledEvent;
	
	// Fired when a consumable is confirmed
	public static event System.Action<string, string> confirmationFailedEvent;
	
	// Fired when a non-cosumable has been refunded
	public static event System.Action<string, string> purchaseRefundedEvent;
	
	// Fired when a purchase fails for any reason. The first parameter is the itemId (android.test.purchased),
	// followed by the developerPayload here the result code and the the IAB message are concatinated with a |/|.
	// The IAB message and result code are separated with : like RESULT_USER_CANCELED:User pressed back or canceled a dialog)
	public static event System.Action<string, string> purchaseFailedEvent;
	
	// Fired when restoreTransactions completes
	public static event System.Action transactionsRestoredEvent;
	
	// Fired when restoreTransactions fails with the reason
	public static event System.Action<string> transactionRestoreFailedEvent;
	#endregion
	void Awake()
	{
		// The most recent Awake wins if more than one instance exists.
		m_pIns = this;
		// The receiver methods each take one string, the form Unity's native messaging uses, and
		// that messaging finds its target GameObject by name, so the name must stay the type name.
		gameObject.name = GetType().ToString();
		// Keeps callbacks arriving across scene loads.
		DontDestroyOnLoad( this );

		// Your app's Base64 public key here. IAB will silenty fail without this.
		var key = "YOUR_BASE64_PUBLIC_KEY";
		IABAndroid.init( key );
	}


	#region event receivers

	public void billingSupported( string isSupported )
	{
		if( billingSupportedEvent != null )
			billingSupportedEvent( isSupported == "1" );
	}

	// New callback for use with consumables that need confirmation. If you use purchaseSucceededEvent you do not need confirmPendingPurchase()!
	public void purchaseSignatureVerified( string json )
	{
		if (purchaseSignatureVerifiedEvent != null) {
			var dict = MiniJsonExtensions.hashtableFromJson (json);
			if (dict != null)
				purchaseSignatureVerifiedEvent (dict);
		}
		// Confirmation runs even with no subscriber or unparsable JSON.
		IABAndroid.confirmPendingPurchases();
	}


	public void purchaseSucceeded( string json )
	{
		Debug.Log("IABAndroidManager purchaseSucceeded");
		// The JSON is parsed only when someone listens; otherwise the callback is just logged.
		if( purchaseSucceededEvent != null )
		{
			var dict = MiniJsonExtensions.hashtableFromJson( json );
			if( dict != null )
				purchaseSucceededEvent( dict["itemId"].ToString(), dict["developerPayload"].ToString() );
		}
	}
	
	
	public void purchaseCancelled( string json )
	{
		Debug.Log("IABAndroidManager purchaseCancelled");
		if( purchaseCancelledEvent != null )
		{
			var dict = MiniJsonExtensions.hashtableFromJson( json );
			if( dict != null )
				purchaseCancelledEvent( dict["itemId"].ToString(), dict["developerPayload"].ToString() );
		}
	}
	
	
	public void confirmationFailed( string json )
	{
		Debug.Log("IABAndroidManager confirmationFailed");
		
		if( confirmationFailedEvent != null )
		{
			var dict = MiniJsonExtensions.hashtableFromJson( json );
			if( dict != null )
				confirmationFailedEvent( dict["itemId"].ToString(), dict["developerPayload"].ToString() );
		}
	}
	
	
	public void purchaseRefunded( string json )
	{
		Debug.Log("IABAndroidManager purchaseRefunded");
		
		if( purchaseRefundedEvent != null )
		{
			var dict = MiniJsonExtensions.hashtableFromJson( json );
			if( dict != null )
				purchaseRefundedEvent( dict["itemId"].ToString(), dict["developerPayload"].ToString() );
		}
	}
	
	
	public void purchaseFailed( string json )
	{
		Debug.Log("IABAndroidManager purchaseFailed");
		if( purchaseFailedEvent != null )
		{
			var dict = MiniJsonExtensions.hashtableFromJson( json );
			if( dict != null )
				purchaseFailedEvent( dict["itemId"].ToString(), dict["developerPayload"].ToString() );
		}
	}
	
	
	public void transactionsRestored( string empty )
	{
		// The parameter is only logged.
		Debug.Log("IABAndroidManager transactionsRestored:" + empty );
		
		if( transactionsRestoredEvent != null )
			transactionsRestoredEvent();

		// Runs after the restored handlers have fired.
		IABAndroid.confirmPendingPurchases();
	}

	public void transactionRestoreFailed( string error )
	{
		Debug.Log("IABAndroidManager transactionRestoreFailed:" + error );
		
		if( transactionRestoreFailedEvent != null )
			transactionRestoreFailedEvent( error );
	}

	#endregion
}
