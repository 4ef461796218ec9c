using UnityEngine;
using System.Collections;

/// <summary>
/// Asks the time address for today's date (the body starts with yyyy-MM-dd). With no address or no
/// answer the result is not Internet; either way m_getInternetOver turns true.
/// </summary>
public class DailyTime : MonoBehaviour
{
	public static DailyTime m_pIns = null;

	public string m_TimeUrl = string.Empty;
	public bool m_getInternetOver = false;
	public INTERNET_TIME_RESULT m_getInternetTimeResult = INTERNET_TIME_RESULT.None;
	public System.DateTime m_InternetDate;

	void Awake()
	{
		m_pIns = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		StartCoroutine(GetInternetTime());
	}

	IEnumerator GetInternetTime()
	{
		m_getInternetTimeResult = INTERNET_TIME_RESULT.NoInternet;
		if (!string.IsNullOrEmpty(m_TimeUrl))
		{
			WWW kRequest = new WWW(m_TimeUrl);
			yield return kRequest;
			System.DateTime kDate;
			string kText = kRequest.text.Trim();
			if (kRequest.error == null && kText.Length >= 10
				&& System.DateTime.TryParseExact(kText.Substring(0, 10), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out kDate))
			{
				m_InternetDate = kDate;
				m_getInternetTimeResult = INTERNET_TIME_RESULT.Internet;
			}
			else
			{
				Debug.Log("DailyTime: no date from " + m_TimeUrl + " " + kRequest.error);
			}
		}
		m_getInternetOver = true;
	}
}
