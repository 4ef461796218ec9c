/*
 * Plays a logo splash sequence by fading a full-screen black overlay (m_HidenObject) over this
 * object's texture, then moves on to the next scene. Update runs a three-state loop on the
 * overlay's alpha: state 0 fades it out to reveal the current logo, state 1 holds for
 * m_WaitingTime, and state 2 fades it back in before swapping to the next entry of m_Logos. The
 * texture already assigned is shown first, followed by each m_Logos entry in order. When the list
 * is used up, LoadScene tries to leave; RealLoadScene can decline, and the attempts repeat until
 * one succeeds or the 60-second timeout forces another try.
 */
using UnityEngine;
using EasyMotion2D;

public class LogoController : MonoBehaviour {

	public Texture2D[] m_Logos = null;
	
	private float m_WaitingTime = 1;
	private float m_ChangeSpeed = 0.8f;
	
	private float currentWaitingTime = 0;
	private int currentLogoIndex = 0;
	
	private int m_ChangeState = 0;		//0. fade logo in	1. wait	2. fade logo out
	
	public GameObject m_HidenObject = null;
	
	private float m_CurrentTimeOut = 0;
	
	private bool startLoading = false;
	
	void Awake ()
	{
		//set position at center of screen
		Rect pos = new Rect(0,0,Screen.width,Screen.height);
		if(guiTexture.texture!=null)
		{
			float width = guiTexture.texture.width;
			float height = guiTexture.texture.height;
			float rate = (float)Screen.height/Screen.width;
			// Tall screens (height over 1.5 times the width) fit the texture to the width, and
			// others fit it to the height, keeping its aspect ratio. On an 800x480 portrait screen
			// with a 512x256 texture, the height becomes 240 and the offset y is 280. On a
			// 1280x720 screen, the width becomes 1440, giving x = -80, so the sides are cropped.
			if(rate > 1.5f)
			{
				width = Screen.width;
				height = (float)guiTexture.texture.height/guiTexture.texture.width*width;
			}else
			{
				height = Screen.height;
				width = (float)guiTexture.texture.width/guiTexture.texture.height*height;
			}
			pos.x = (Screen.width-width)/2;
			pos.y = (Screen.height-height)/2;
			pos.width = width;
			pos.height = height;
		}
		guiTexture.pixelInset = pos;
		m_HidenObject.guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		// The overlay starts opaque, so state 0 fades it from alpha 1. At 0.8 per second, this
		// takes about 1.24 s to reach 0.01.
		m_HidenObject.guiTexture.color = Color.black;
		
		// With no logos, the state jumps to 2 while the alpha is already 1, so the first Update
		// passes the 0.5 check and goes straight to LoadScene.
		if(m_Logos.Length == 0)
		{
			//do not show
			m_ChangeState = 2;
			m_HidenObject.active = false;
		}
	}
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//change alpha to change logo
		if(guiTexture.texture!=null)
		{
			if(m_ChangeState == 0)
			{
				//to background
				Color pColor = m_HidenObject.guiTexture.color;
				pColor.a -= m_ChangeSpeed*Time.deltaTime;
				m_HidenObject.guiTexture.color = pColor;
				if(m_HidenObject.guiTexture.color.a <= 0.01f)
				{
					m_ChangeState = 1;
				}
			}
			else if(m_ChangeState == 1)
			{
				//waiting...
				currentWaitingTime += Time.deltaTime;
				// currentWaitingTime is not reset on the last logo. LoadScene is then called every
				// frame, which keeps retrying while an ad is showing or RealLoadScene declines.
				if(currentWaitingTime >= m_WaitingTime)
				{
					if(currentLogoIndex >= m_Logos.Length)
					{
						LoadScene();
					}else
					{
						m_ChangeState = 2;
						currentWaitingTime = 0;
					}
				}
			}
			else if(m_ChangeState == 2)
			{
				//to foreground
				Color pColor = m_HidenObject.guiTexture.color;
				pColor.a += m_ChangeSpeed*Time.deltaTime;
				m_HidenObject.guiTexture.color = pColor;
				// The overlay only reaches half opacity before the texture is swapped. The next
				// state 0 fades from about 0.5 down to 0.01.
				if(m_HidenObject.guiTexture.color.a >= 0.5f)
				{
					if(currentLogoIndex < m_Logos.Length)
					{
						guiTexture.texture = m_Logos[currentLogoIndex];
						currentLogoIndex++;
						m_ChangeState = 0;
					}else
					{
						LoadScene();
					}
				}
			}
		}
		
		m_CurrentTimeOut += Time.deltaTime;
		// This fires every 60 s of play and calls RealLoadScene directly, skipping the ad check in
		// LoadScene.
		if(m_CurrentTimeOut >= 60)
		{
			m_CurrentTimeOut = 0;
			
			Debug.Log("Load Logo request TimeOut");
			
			RealLoadScene();
		}
	}
	
	void LoadScene()
	{
		if(PGAdvertise.sharedInstance!=null&&PGAdvertise.sharedInstance.gameObject.active)	//if advertise is showing
		{
			return;
		}
		
		RealLoadScene();
	}
	
	void RealLoadScene()
	{
		// startLoading makes sure the scene-load call is issued once, even though callers retry
		// every frame.
		if(startLoading) return;
		
		if(GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
		{
			startLoading = true;
			GameRunningData.m_pIns.LoadSceneDirectly("Story");
		}else
		{
			// For any level other than 1, nothing happens until DailyTime reports
			// m_getInternetOver. Repeated calls from Update, the timeout, or the ad-close callback
			// cover the wait.
			if(DailyTime.m_pIns.m_getInternetOver)
			{
				Debug.Log("Load MainMenu Scene");
				
				startLoading = true;
				GameRunningData.m_pIns.LoadSceneDirectly("MainMenu");
			}
		}
	}
	
	public void PGAdOpenNotify(GameObject adObject)
	{
		Debug.Log("PGAdOpenNotify in LogoController");
		
		Camera.mainCamera.backgroundColor = Color.black;
	}
	
	public void PGAdCloseNotify(GameObject adObject)
	{
		Debug.Log("PGAdCloseNotify in LogoController");
		
		Camera.mainCamera.backgroundColor = new Color(0.957f, 0.957f,0.957f);
		
		// LoadScene returns early while the ad object is active, so the ad closing is the point
		// where loading is attempted again.
		RealLoadScene();
	}
}
