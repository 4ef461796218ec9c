/*
 * Starts loading the scene named in GameRunningData in Awake, while the slider rises 0.005 per
 * physics step up to 0.8.
 */
using UnityEngine;

public class LoaderSceneUIController : MonoBehaviour
{
    public UIPanelManager				m_pUIPanelManager;
    public UISlider						LoadingProgressBar;
	
    void Awake()
	{
        Application.LoadLevelAsync(GameRunningData.m_pIns.m_WillBeLoadSceneName);
	}
	void Start () 
	{
	}
  
    void FixedUpdate()
	{
		if(LoadingProgressBar.Value < 0.8f)
		{
			LoadingProgressBar.Value += 0.005f;
		}
		
	}
	
}
