/*
 * Plays a two-page intro, "Story" then "Story2", advanced by clicks on this object. Each page's
 * "AnimtionOver" event unlocks the next click, and clicks made too early speed the running page up
 * instead. The click after the second page finishes loads "Demo" when level 1 is selected and
 * "MainMenu" otherwise.
 */
using UnityEngine;
using EasyMotion2D;

public class Story : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;           // cached for more speed
    private SpriteAnimation spriteAnimation;         // cached for more speed

    /// <summary>
    /// 0 while "Story" is shown, 1 after switching to "Story2".
    /// </summary>
    private int indexStory;
    private bool m_bCanClick;
    /// <summary>
    /// Set only by the end event of the second page.
    /// </summary>
    private bool m_bCanClick2;
    /// <summary>
    /// Stops a second click from calling LoadScene again while the scene loads.
    /// </summary>
    private bool isLoadingScene;
    
	void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteAnimation = GetComponent<SpriteAnimation>();
	}
	
	void Start()
    {
        Init();
        indexStory = 0;
	}

    void Update()
    {
        ProcessLogic();
    }

    void ChangeSprite(string SpriteName, Sprite ChangeSprite)
    {
        SpriteTransform s = null;
        s = spriteRenderer.GetSpriteTransform(SpriteName);
        if (s != null)
        {
            s.overrideSprite = ChangeSprite;
        }
    }

    void Init()
    {
    }

    void ProcessLogic()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;

            if (Physics.Raycast(ray, out hitInfo) == false)
                return;

            if (null == hitInfo.collider)
                return;


            // Before the first page finishes, a hit on any collider, not only this one,
            // fast-forwards "Story" to speed 15.
            if (m_bCanClick == false)
            {
                spriteAnimation["Story"].speed = 15;
                return;
            }

            if (hitInfo.collider.gameObject == gameObject)
            {
                // Played on every accepted click on this object, including those ignored while
                // loading.
                SoundController.m_pIns.PlaySoundByName("YX001");
                if (indexStory == 0)
                {
                    if (m_bCanClick == true)
                    {
                        spriteAnimation.StopAll();
                        spriteAnimation.Play("Story2");
                        indexStory = 1;
                        return;
                    }
                }
                else if (indexStory == 1)
                {
                    if (m_bCanClick2 == true)
                    {
                        if (isLoadingScene)
                            return;

                        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
                        {
                            GameRunningData.m_pIns.LoadScene("Demo");
                        }
                        else
                        {
                            GameRunningData.m_pIns.LoadScene("MainMenu");
                        }

                        isLoadingScene = true;
                    }
                }

                // Reached by clicks during "Story2" before its end event, which speed that page
                // up.
                if (m_bCanClick == true)
                {
                    spriteAnimation["Story2"].speed = 15;
                }
            }
        }
    }

    /// <summary>
    /// The same event string ends both pages; indexStory tells which one finished.
    /// </summary>
    public void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {
        if (evt.stringParameter == "AnimtionOver")
        {
            m_bCanClick = true;

            if (indexStory == 1)
            {
                m_bCanClick2 = true;
            }
        }
    }
}
