/*
 * Awake hides the panel. InitInUIController then picks the streak day from DailyTime's date and
 * the stored keys, and asks the target through synchronous SendMessage calls to draw or replay the
 * rewards. The target places each reward by calling back GetDailyItemPic. Invoke_Exchange later
 * grants from the pictures recorded for the current day.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily login reward: keeps the streak by the network date in PlayerPrefs under the keys it
/// is given, draws or replays the five days' rewards through the target, and grants today's on
/// exchange.
/// </summary>
public class DailyLoginPlugin : MonoBehaviour
{
	public static DailyLoginPlugin m_pIns = null;

	public bool isDailyLogin = false;
	public string[] m_dailyItem;
	public int m_continueLoginNumber;
	public int m_tempDay;
	public int m_exchangedItemNumber;

	public GameObject m_DailyPanel;
	public EasyMotion2D.Sprite[] m_ItemPics;

	private GameObject m_Target;
	private string m_ExchangeKey;
	private Vector3[] m_PicPositions;
	private bool m_bOffsetOnX;
	private float m_ItemOffset;
	private Vector3 m_CheckFirstPosition;
	private float m_CheckOffsetY;
	private Vector3 m_CheckNumberFirstPosition;
	private bool m_bDrawing;
	/// <summary>
	/// One list per day of picture names, in placing order; a list's count also sets where that
	/// day's next picture goes.
	/// </summary>
	private List<string>[] m_DayPicNames;

	void Awake()
	{
		m_pIns = this;
		m_DailyPanel.SetActiveRecursively(false);
	}

	public void InitInUIController(GameObject target, string lastLoginKey, string exchangeKey, string continueKey, bool bShowPanel,
	                               string[] itemKeys, Vector3[] picPositions,
	                               bool bOffsetOnX, float itemOffset,
	                               Vector3 checkFirstPosition, float checkOffsetY, Vector3 checkNumberFirstPosition)
	{
		m_Target = target;
		m_ExchangeKey = exchangeKey;
		m_PicPositions = picPositions;
		m_bOffsetOnX = bOffsetOnX;
		m_ItemOffset = itemOffset;
		m_CheckFirstPosition = checkFirstPosition;
		m_CheckOffsetY = checkOffsetY;
		m_CheckNumberFirstPosition = checkNumberFirstPosition;
		m_dailyItem = new string[itemKeys.Length];
		m_DayPicNames = new List<string>[itemKeys.Length];
		for (int i = 0; i < itemKeys.Length; i++)
		{
			m_DayPicNames[i] = new List<string>();
		}

		// The date comes from DailyTime's parsed reply; when no reply parsed, m_InternetDate holds
		// its default value.
		System.DateTime kToday = DailyTime.m_pIns.m_InternetDate.Date;
		string kLastLogin = PlayerPrefs.GetString(lastLoginKey, string.Empty);
		int kNumber = PlayerPrefs.GetInt(continueKey, 0);
		bool bExchanged = PlayerPrefs.GetInt(exchangeKey, 0) == 1;

		// Same day: if already exchanged, everything stays unchanged and the panel stays hidden;
		// otherwise the stored count is kept and today's rewards replay.
		if (kLastLogin == kToday.ToString("yyyy-MM-dd"))
		{
			if (bExchanged)
			{
				return;
			}
		}
		else if (kLastLogin == kToday.AddDays(-1).ToString("yyyy-MM-dd") && kNumber > 0 && kNumber < itemKeys.Length)
		{
			// Logged in yesterday with a streak below the item count: one day further, e.g. 3
			// becomes 4 with five items, while 5 falls to 0.
			kNumber++;
		}
		else
		{
			kNumber = 0;
		}

		if (kNumber == 0)
		{
			// A first login, a missed day or a finished streak draws new rewards.
			m_continueLoginNumber = 1;
			// SendMessage runs the target's handler before returning, so any GetDailyItemPic calls
			// it makes see m_bDrawing true.
			m_bDrawing = true;
			m_Target.SendMessage("Invoke_RandomDailyItem");
			m_bDrawing = false;
			for (int i = 0; i < itemKeys.Length; i++)
			{
				PlayerPrefs.SetString(itemKeys[i], m_dailyItem[i]);
			}
		}
		else
		{
			m_continueLoginNumber = kNumber;
			for (int i = 0; i < itemKeys.Length; i++)
			{
				m_dailyItem[i] = PlayerPrefs.GetString(itemKeys[i], string.Empty);
				// The day index is prefixed to the stored string, e.g. day 2 holding "X" sends
				// "2X".
				m_Target.SendMessage("Invoke_GetItemPic", i + m_dailyItem[i]);
			}
		}
		PlayerPrefs.SetString(lastLoginKey, kToday.ToString("yyyy-MM-dd"));
		PlayerPrefs.SetInt(continueKey, m_continueLoginNumber);
		PlayerPrefs.SetInt(exchangeKey, 0);

		if (bShowPanel)
		{
			isDailyLogin = true;
			m_DailyPanel.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Places the picture at the day's position, the next one item offset along; while drawing it
	/// also records the reward in the day's entry.
	/// </summary>
	public void GetDailyItemPic(int day, string picName)
	{
		// Pictures stack along X, or downward on Y; the third picture of a day with offset 30 on X
		// lands 60 right of the day's position.
		Vector3 kOffset = m_bOffsetOnX ? new Vector3(m_ItemOffset, 0, 0) : new Vector3(0, -m_ItemOffset, 0);
		CreatePic(picName, picName, m_PicPositions[day] + kOffset * m_DayPicNames[day].Count, null);
		m_DayPicNames[day].Add(picName);
		if (m_bDrawing)
		{
			m_tempDay = day;
			m_Target.SendMessage("Invoke_DailyItemStringToInt", picName);
		}
	}

	/// <summary>
	/// The exchange button: grants today's rewards, shows them with their numbers and closes.
	/// </summary>
	public void Invoke_Exchange()
	{
		if (!isDailyLogin)
		{
			return;
		}
		m_Target.SendMessage("Invoke_DailyExchange");
		// Day 1 grants list 0, since the streak count is 1-based.
		List<string> kGiven = m_DayPicNames[m_continueLoginNumber - 1];
		for (int i = 0; i < kGiven.Count; i++)
		{
			m_Target.SendMessage("GetExchangeItemNumber", kGiven[i] + "Exchange");
			// Rows step down, e.g. row 2 with m_CheckOffsetY 40 sits 80 below the first.
			Vector3 kStep = new Vector3(0, -m_CheckOffsetY * i, 0);
			CreatePic(kGiven[i] + "Exchange", kGiven[i], m_CheckFirstPosition + kStep, null);
			CreatePic(kGiven[i] + "Number", null, m_CheckNumberFirstPosition + kStep, "x" + m_exchangedItemNumber);
		}
		// Marks today exchanged, so a later InitInUIController the same day returns early.
		PlayerPrefs.SetInt(m_ExchangeKey, 1);
		isDailyLogin = false;
		Invoke("ClosePanel", 1.0f);
	}

	void ClosePanel()
	{
		m_DailyPanel.SetActiveRecursively(false);
	}

	void CreatePic(string objectName, string picName, Vector3 position, string text)
	{
		GameObject kPic = new GameObject(objectName);
		kPic.transform.parent = m_DailyPanel.transform;
		kPic.transform.position = position;
		if (text == null)
		{
			EasyMotion2D.SpriteRenderer kRenderer = kPic.AddComponent<EasyMotion2D.SpriteRenderer>();
			foreach (EasyMotion2D.Sprite kSprite in m_ItemPics)
			{
				if (kSprite.name == picName)
				{
					// If several sprites share the name, the last one wins; if none matches, the
					// root transform gets no override.
					kRenderer.GetSpriteTransform("root").overrideSprite = kSprite;
				}
			}
		}
		else
		{
			kPic.AddComponent<SpriteText>().Text = text;
		}
	}
}
