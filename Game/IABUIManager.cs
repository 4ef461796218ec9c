/*
 * Draws an immediate-mode test panel whose buttons call IABAndroid billing actions: setup,
 * purchases of fixed product IDs, restoring transactions, verbose logging and quitting. Buttons
 * stack down a left column and then a right column, each one lower by the button height plus 10
 * pixels.
 */
using UnityEngine;


public class IABUIManager : MonoBehaviour
{
	void OnGUI()
	{
		var buttonY = 5.0f;
		var buttonX = 5.0f;
		// If either screen side is at least 800 pixels, buttons are 320x80 instead of 160x40, so
		// the padding is 90 instead of 50.
		var buttonW = Screen.width >= 800 || Screen.height >= 800 ? 320 : 160;
		var buttonH = Screen.width >= 800 || Screen.height >= 800 ? 80 : 40;
		var buttonPadding = buttonH + 10;

		
		if( GUI.Button( new Rect( buttonX, buttonY, buttonW, buttonH ), "Initialize IAB" ) )
		{
			// Your app's Base64 public key here. IAB will silenty fail without this.
			var key = "YOUR_BASE64_PUBLIC_KEY";
			IABAndroid.init( key );
		}

		
		// The += runs before the Rect is built, so on a small screen this button sits at y = 5 +
		// 50 = 55.
		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Test Purchase" ) )
		{
			IABAndroid.purchaseProduct( "android.test.purchased" );
		}

		
		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Test Refund" ) )
		{
			IABAndroid.purchaseProduct( "android.test.refunded" );
		}


		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Test Unavailable Item" ) )
		{
			IABAndroid.purchaseProduct( "android.test.item_unavailable" );
		}


		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Restore Transactions" ) )
		{
			IABAndroid.restoreTransactions();
		}


		// Puts the right column 5 pixels from the screen's right edge, for example x = 1280 - 320
		// - 5 = 955. Resetting buttonY starts this column at the top.
		buttonX = Screen.width - buttonW - 5;
		buttonY = 5;
		
		if( GUI.Button( new Rect( buttonX, buttonY, buttonW, buttonH ), "Purchase Real Product" ) )
		{
			IABAndroid.purchaseProduct( "com.prime31.testproduct" );
		}
		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Enable High Details Logs" ) )
		{
			IABAndroid.enableLogging( true );
			Debug.LogWarning( "YOU HAVE ENABLED HIGH DETAIL LOGS. DO NOT DISTRIBUTE THE GENERATED APK PUBLICLY. IT WILL DUMP SENSITIVE INFORMATION TO THE CONSOLE!" );
		}
		if( GUI.Button( new Rect( buttonX, buttonY += buttonPadding, buttonW, buttonH ), "Quit and Crash App (for testing)" ) )
		{
			Application.Quit();
		}
	}


	/// <summary>
	/// Stops the billing service when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		// NEVER FORGET TO DO THIS!
		IABAndroid.stopBillingService();
	}
}
