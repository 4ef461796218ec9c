// Stand-in for the Android in-app billing plug-in (IABAndroid, MiniJsonExtensions). There is no
// store here: every purchase answers unpaid, on the next frame, to the object named
// IABAndroidManager as purchaseFailed with a JSON body. Only a test's own call may set
// AnswerPaid. While the service is stopped (stopBillingService), or with the setting
// BILLING_NO_ANSWER=1 (a store that does not answer), purchases go unanswered.
using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;

public static class IABAndroid
{
	static bool s_Running;
	/// <summary>For tests only: answer purchases as paid.</summary>
	public static bool AnswerPaid;

	public static void init(string publicKey) { s_Running = true; Engine.Log("billing: init"); }
	public static void enableLogging(bool shouldEnable) { Engine.Log("billing: logging " + shouldEnable); }
	public static void stopBillingService() { s_Running = false; Engine.Log("billing: stopped"); }
	public static void confirmPendingPurchases() { Engine.Log("billing: confirm pending purchases"); }

	public static void purchaseProduct(string productId)
	{
		Engine.Log("billing: purchase " + productId);
		if (Environment.GetEnvironmentVariable("BILLING_NO_ANSWER") == "1") return;
		string json = JsonSerializer.Serialize(new { itemId = productId, developerPayload = AnswerPaid ? string.Empty : "RESULT_BILLING_UNAVAILABLE|/|no billing service here" });
		Answer(AnswerPaid ? "purchaseSucceeded" : "purchaseFailed", json);
	}

	public static void restoreTransactions()
	{
		Engine.Log("billing: restore transactions");
		Answer("transactionsRestored", string.Empty);
	}

	static void Answer(string message, string body)
	{
		if (!s_Running) return;
		Engine.s_NextFrame.Add(() =>
		{
			GameObject target = GameObject.Find("IABAndroidManager");
			if (target != null) target.SendMessage(message, body);
		});
	}
}

public static class MiniJsonExtensions
{
	/// <summary>Parses a JSON object into a Hashtable; null when it is not one.</summary>
	public static Hashtable hashtableFromJson(this string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return doc.RootElement.ValueKind == JsonValueKind.Object ? (Hashtable)Convert(doc.RootElement) : null;
		}
		catch (JsonException) { return null; }
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
