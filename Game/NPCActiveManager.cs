/*
 * Shows an unlock card for an NPC and waits for the player to dismiss it with a click. A caller
 * gets an NPC type from CheckBeActivedNPC, which also marks the matching unlock flag, and passes
 * it to Trigger, which plays the start animation and puts that NPC's card on the "card" part. The
 * start animation's end event allows clicks, and a click on an object with this object's tag plays
 * the end animation. That animation's end event calls PauseGame(false), which hides the card and
 * clears the shared teach-stop flag.
 */
using UnityEngine;
using EasyMotion2D;

public class NPCActiveManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recent instance to wake replaces any earlier one.
    /// </summary>
    public static NPCActiveManager m_pIns = null;

    /// <summary>
    /// Indexed by GetIndexByNPCType, so element order must follow that mapping (bear 0 through
    /// chestnut 7).
    /// </summary>
    public Sprite[] NPCCard_Sprite;

    private SpriteRenderer spriteRenderer;           // cached for more speed
    private SpriteAnimation spriteAnimation;         // cached for more speed

    /// <summary>
    /// Set by the start animation's end event and cleared by an accepted click, so the card cannot
    /// be dismissed mid-animation or twice.
    /// </summary>
    private bool m_bCanClick;
    /// <summary>
    /// Kept from the last Trigger so the click handler can reapply the same card.
    /// </summary>
    private int m_CurrentActiveIndex;

	void Awake()
    {
        m_pIns = this;

        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteAnimation = GetComponent<SpriteAnimation>();
	}
	
	void Start()
    {
        // Begins hidden: collider and renderer off and the teach-stop flag cleared.
        PauseGame(false);
	}

    void Update()
    {
        ProcessLogic();
    }

    /// <summary>
    /// Swaps the image on one named part of the renderer; a part that is not found is skipped
    /// without error.
    /// </summary>
    void ChangeSprite(string SpriteName, Sprite ChangeSprite)
    {
        SpriteTransform s = null;
        s = spriteRenderer.GetSpriteTransform(SpriteName);
        if (s != null)
        {
            s.overrideSprite = ChangeSprite;
        }
    }

    /// <summary>
    /// One-shot check per level: the first call for level 5 sets the onion flag and returns
    /// NPC_TURULE, and later calls return NPC_NONE because the flag is now true. Levels without a
    /// case always return NPC_NONE.
    /// </summary>
    public NPC_TYPE CheckBeActivedNPC(int currentLevel)
    {
        NPC_TYPE ret = NPC_TYPE.NPC_NONE;

        switch (currentLevel)
        {
            case 2:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Pumpkin == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Pumpkin = true;
                        ret = NPC_TYPE.NPC_BEAR;
                    }
                }
                break;
            case 5:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Onion == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Onion = true;
                        ret = NPC_TYPE.NPC_TURULE;
                    }
                }
                break;
            case 8:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Chili == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Chili = true;
                        ret = NPC_TYPE.NPC_CHILI;
                    }
                }
                break;
            case 16:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Peas == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Peas = true;
                        ret = NPC_TYPE.NPC_PEAS;
                    }
                }
                break;
            case 21:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Garlic == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Garlic = true;
                        ret = NPC_TYPE.NPC_SKUNK;
                    }
                }
                break;
            case 26:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Potato == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Potato = true;
                        ret = NPC_TYPE.NPC_RHINO;
                    }
                }
                break;
            case 32:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Bamboo == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Bamboo = true;
                        ret = NPC_TYPE.NPC_HEDGEHOG;
                    }
                }
                break;
            case 55:
                {
                    if (GameRunningData.m_pIns.m_bUnlock_Chestnut == false)
                    {
                        GameRunningData.m_pIns.m_bUnlock_Chestnut = true;
                        ret = NPC_TYPE.NPC_CHESTNUT;
                    }
                }
                break;            
        }

        return ret;
    }

    int GetIndexByNPCType(NPC_TYPE npcType)
    {
        // -1 is returned for NPC_NONE and any type not listed below.
        int ret = -1;

        switch (npcType)
        {
            case NPC_TYPE.NPC_BEAR:
                {
                    ret = 0;
                }
                break;
            case NPC_TYPE.NPC_TURULE:
                {
                    ret = 1;
                }
                break;
            case NPC_TYPE.NPC_CHILI:
                {
                    ret = 2;
                }
                break;
            case NPC_TYPE.NPC_PEAS:
                {
                    ret = 3;
                }
                break;
            case NPC_TYPE.NPC_SKUNK:
                {
                    ret = 4;
                }
                break;
            case NPC_TYPE.NPC_RHINO:
                {
                    ret = 5;
                }
                break;
            case NPC_TYPE.NPC_HEDGEHOG:
                {
                    ret = 6;
                }
                break;
            case NPC_TYPE.NPC_CHESTNUT:
                {
                    ret = 7;
                }
                break;
            default:
                break;
        }

        return ret;
    }

    /// <summary>
    /// Starts the card display; it does not turn on the renderer or collider, which only
    /// PauseGame(true) does here.
    /// </summary>
    public bool Trigger(NPC_TYPE type)
    {
        m_CurrentActiveIndex = GetIndexByNPCType(type);
        
        // NPC_NONE maps to -1, so passing the result of a failed unlock check returns false and
        // plays nothing.
        if (m_CurrentActiveIndex > -1 && m_CurrentActiveIndex < NPCCard_Sprite.Length)
        {
            spriteAnimation.Play("NPCActiveStart");
            ChangeSprite("card", NPCCard_Sprite[m_CurrentActiveIndex]);
            return true;
        }

        return false;
    }

    void ProcessLogic()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;

            // A click must hit some collider before the click gate is checked.
            if (Physics.Raycast(ray, out hitInfo) == false)
                return;

            if (null == hitInfo.collider)
                return;

            if (m_bCanClick == false)
                return;

            // Compares tags, so any hit collider sharing this object's tag dismisses the card, not
            // only this one.
            if (hitInfo.collider.gameObject.tag == gameObject.tag)
            {
                m_bCanClick = false;

                spriteAnimation.Play("NPCActiveEnd");
                // Reapplies the stored card so the end animation shows the same NPC.
                ChangeSprite("card", NPCCard_Sprite[m_CurrentActiveIndex]);
                SoundController.m_pIns.PlaySoundByName("YX001");
            }
        }
    }

    /// <summary>
    /// The parameter drives visibility directly: true shows the card, enables clicks on its
    /// collider and sets the teach-stop flag; false hides it and clears the flag.
    /// </summary>
    public void PauseGame(bool bPause)
    {
        GameRunningData.m_pIns.m_bTeachStopGame = bPause;
        collider.enabled = bPause;
        spriteRenderer.enabled = bPause;
    }

    public void OnAnimEventTrigger(SpriteAnimationEvent evt)
    {
        // Event strings must match the animation data exactly, spelling included.
        if (evt.stringParameter == "StartAnimtionOver")
        {
            print("StartAnimtionOver");
            m_bCanClick = true;
        }

        if (evt.stringParameter == "EndAnimtionOver")
        {
            print("EndAnimtionOver");
            // Hiding the card here finishes one show-and-dismiss cycle.
            PauseGame(false);
        }
    }
}
