/*
 * Sets up a five-day daily login reward panel and turns reward codes into player resources. Start
 * passes fixed layout positions and PlayerPrefs key names to the DailyLoginPlugin singleton, but
 * only when DailyTime reports an internet time result. Rewards travel as text.
 * Invoke_DailyItemStringToInt appends an item's numeric type to one day's string in the plugin's
 * m_dailyItem array, and Invoke_GetItemPic and Invoke_DailyExchange read such strings back one
 * code at a time. GetItemEffect then adds the matching gold, gems or prop to GameRunningData, and
 * the profile is saved afterwards.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

    /// <summary>
    /// One position per day slot, with index 0 for the first day; Start sizes it from dailyItemName
    /// so the two arrays passed to the plugin have the same length.
    /// </summary>
    private Vector3[] dailyPicFirstPosition;

    // this v3 is item check first check position and other position
    public Vector3 m_checkItemFirstPosition;
    public Vector3 m_checkItemNumberFirstPosition;

    /// <summary>
    /// Start overwrites this and the positions above, so values set in the Inspector are replaced
    /// before the plugin receives them.
    /// </summary>
    public float m_checkItemOffsetY;
    public float m_dailyItemOffset;
    public float m_checkItemOffset;

    public int m_temp;
    /// <summary>
    /// Reused for every draw in Invoke_RandomDailyItem, so after it runs it holds only the last
    /// draw.
    /// </summary>
    public int m_randomId;
	// Use this for initialization
	void Start () {

        m_temp = 0;
        string[] dailyItemName = new string[5];

        // Produces the names DailyItem1 to DailyItem5, the same keys that debug deletes from
        // PlayerPrefs.
        for (int i = 0; i < dailyItemName.Length; i++)
        {
            dailyItemName[i] = "DailyItem" + (i + 1);
        }
        dailyPicFirstPosition = new Vector3[dailyItemName.Length];
        dailyPicFirstPosition[0] = new Vector3(-240, 255, -168);
        dailyPicFirstPosition[1] = new Vector3(-15, 110, -168);
        dailyPicFirstPosition[2] = new Vector3(-320, -46, -168);
        dailyPicFirstPosition[3] = new Vector3(-45, -210, -168);
        dailyPicFirstPosition[4] = new Vector3(-335, -380, -168);
        // this v3 is item check first check position and other position
        m_checkItemFirstPosition = new Vector3(-180, 223, -168);
        m_checkItemNumberFirstPosition = new Vector3(202, 223, -168);

        m_checkItemOffsetY = 200;
        m_dailyItemOffset = 115;
        // Without an internet time result the plugin is never initialized here, so the other
        // methods, which all read or write plugin state, depend on this branch having run.
        if (DailyTime.m_pIns.m_getInternetTimeResult == INTERNET_TIME_RESULT.Internet)
        {
            DailyLoginPlugin.m_pIns.InitInUIController(this.gameObject, "LastLoginDateTime", "bExchange", "ContinueLoginNumber", true,
                                                       dailyItemName, dailyPicFirstPosition,
                                                       true, m_dailyItemOffset,
                                                       m_checkItemFirstPosition, m_checkItemOffsetY, m_checkItemNumberFirstPosition);
        }
        

     
	}

    public void Invoke_DailyExchange()
    {
        Debug.Log("Invoke_DailyExchange Function");
        // m_continueLoginNumber counts login days from 1, so day 1 reads index 0; it must be at
        // least 1 and no larger than the array length.
        string tempItems = DailyLoginPlugin.m_pIns.m_dailyItem[DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1];

        int exchangeItemID = 0;
        // Each code is one digit, optionally preceded by "-", so a string "3-2" yields the codes 3
        // and then -2.
        for (int i = 0; i < tempItems.Length; i++)
        {
            string str = System.Convert.ToString(tempItems[i]);
            if (str == "-")
            {
                // The minus sign and the digit after it are read as one code, and i is advanced
                // past that digit, so a "-" must always be followed by a digit.
                str = "-" + tempItems[i + 1];
                i++;
            }
            exchangeItemID = int.Parse(str);
            GetItemEffect(exchangeItemID);
        }
        // Saved once, after every code in the day's string has been applied.
        ProfileManager.GetSingleton().SaveProfile();
    }


    //for debug delete playerprefs
    void debug()
    {
        // These keys match the names passed to InitInUIController in Start, so deleting them
        // clears the stored login state.
        PlayerPrefs.DeleteKey("DailyItem1");
        PlayerPrefs.DeleteKey("DailyItem2");
        PlayerPrefs.DeleteKey("DailyItem3");
        PlayerPrefs.DeleteKey("DailyItem4");
        PlayerPrefs.DeleteKey("DailyItem5");
        PlayerPrefs.DeleteKey("LastLoginDateTime");
        PlayerPrefs.DeleteKey("bExchange");
        PlayerPrefs.DeleteKey("ContinueLoginNumber");
    }


    public void Invoke_RandomDailyItem()
    {
        //day1 200 Gold or 5 Gems
        m_randomId = UnityEngine.Random.Range(0, 2);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(0, "Pic_Gold_200");
        }
        else
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(0, "Pic_Gem_5");
        }

        //day2 400 Gold or 10 Gems
        m_randomId = UnityEngine.Random.Range(0, 2);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(1, "Pic_Gold_400");
        }
        else
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(1, "Pic_Gem_10");
        }

        //day3 400 Gold or 10 Gems
        m_randomId = UnityEngine.Random.Range(0, 2);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(2, "Pic_Gold_400");
        }
        else
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(2, "Pic_Gem_10");
        }

        //day3 1 props
        m_randomId = UnityEngine.Random.Range(0, 3);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(2, "Pic_Bomb");
        }
        else if (m_randomId == 1)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(2, "Pic_Ice");
        }
        else if (m_randomId == 2)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(2, "Pic_Awake");
        }


        //day4 500 Gold or 15 Gems
        m_randomId = UnityEngine.Random.Range(0, 2);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(3, "Pic_Gold_500");
        }
        else
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(3, "Pic_Gem_15");
        }

        //day4 1 props
        m_randomId = UnityEngine.Random.Range(0, 3);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(3, "Pic_Wind");
        }
        else if (m_randomId == 1)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(3, "Pic_Scarecrow");
        }
        else if (m_randomId == 2)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(3, "Pic_Vaccine");
        }

        //day5 500 Gold or 15 Gems
        m_randomId = UnityEngine.Random.Range(0, 2);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Gold_500");
        }
        else
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Gem_15");
        }

        //day5 2 props
        m_randomId = UnityEngine.Random.Range(0, 3);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Wind");
        }
        else if (m_randomId == 1)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Scarecrow");
        }
        else if (m_randomId == 2)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Vaccine");
        }

        //day5 2 props
        m_randomId = UnityEngine.Random.Range(0, 3);
        if (m_randomId == 0)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Wind");
        }
        else if (m_randomId == 1)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Scarecrow");
        }
        else if (m_randomId == 2)
        {
            DailyLoginPlugin.m_pIns.GetDailyItemPic(4, "Pic_Vaccine");
        }

    }



    /// <summary>
    /// Reward codes are DAILY_LOGIN_ITEM_TYPE values: gold, gems and props. This table must match
    /// the one in Invoke_GetItemPic. Any other code grants nothing.
    /// </summary>
    void GetItemEffect(int id)
    {
        // Only in-memory counters on GameRunningData change here. Persisting them is left to the
        // SaveProfile call in Invoke_DailyExchange.
        if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_200)
        {
            GameRunningData.m_pIns.m_GlobleMoney += 200;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_400)
        {
            GameRunningData.m_pIns.m_GlobleMoney += 400;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_500)
        {
            GameRunningData.m_pIns.m_GlobleMoney += 500;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_5)
        {
            GameRunningData.m_pIns.m_GlobleGem += 5;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_10)
        {
            GameRunningData.m_pIns.m_GlobleGem += 10;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_15)
        {
            GameRunningData.m_pIns.m_GlobleGem += 15;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Awake)
        {
            GameRunningData.m_pIns.ItemAwakeNum++;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Ice)
        {
            GameRunningData.m_pIns.ItemIceNum++;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Bomb)
        {
            GameRunningData.m_pIns.ItemBombNum++;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Scarecrow)
        {
            GameRunningData.m_pIns.ItemScarecrowNum++;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Vaccine)
        {
            GameRunningData.m_pIns.ItemVaccineNum++;
        }
        else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Wind)
        {
            GameRunningData.m_pIns.ItemWindNum++;
        }
    }

    public void Invoke_GetItemPic(string dayAndId)
    {
        string idString = "-";
        // The first character is the day digit and the rest uses the code format of
        // Invoke_DailyExchange. For example, "31-2" gives day 3 with codes 1 and -2.
        int day = int.Parse(dayAndId.Substring(0,1));
        string subStr = dayAndId.Substring(1, dayAndId.Length - 1);
        for (int i = 0; i < subStr.Length; i++)
        {
            // Reads one character at a time; a "-" takes the following character with it and skips
            // it, as in Invoke_DailyExchange.
            string str = subStr.Substring(i, 1);
            if (str == "-")
            {
                str = idString + subStr.Substring(i + 1, 1);
                i++;
            }
            int id = int.Parse(str);
            Debug.Log("IdString:  " + str + "Int:  " + id);

            // A None code shows no picture and only logs.
            if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_None)
            {
                Debug.Log("Get Item Pic Error , pic Id == 0");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_200)
            {
                // day is passed exactly as read from the string, with no offset applied.
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_200");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_400)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_400");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_500)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gold_500");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Awake)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Awake");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Bomb)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Bomb");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Ice)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Ice");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_5)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gem_5");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_10)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gem_10");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_15)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Gem_15");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Scarecrow)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Scarecrow");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Vaccine)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Vaccine");
            }
            else if (id == (int)DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Wind)
            {
                DailyLoginPlugin.m_pIns.GetDailyItemPic(day, "Pic_Wind");
            }
        }
    }


    void GetExchangeItemNumber(string itemName)
    {
        // The names expected here end in "Exchange". Gold and gem pictures map to their amount,
        // and any other name, including every prop, sets the count to 1.
        if (itemName == "Pic_Gold_200Exchange")
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 200;
        }
        else if (itemName == "Pic_Gold_400Exchange")
         {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 400;
        }else if (itemName == "Pic_Gold_500Exchange")
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 500;
        }
        else if (itemName == "Pic_Gem_5Exchange")
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 5;
        }
        else if (itemName == "Pic_Gem_10Exchange")
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 10;
        }
        else if (itemName == "Pic_Gem_15Exchange")
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 15;
        }
        else 
        {
            DailyLoginPlugin.m_pIns.m_exchangedItemNumber = 1;
        }

    }

    DAILY_LOGIN_ITEM_TYPE StringToType(string itemName)
    {
        // Maps the picture names used in Invoke_GetItemPic back to item types. Any unrecognized
        // name returns Daily_Login_Item_None.
        if (itemName == "Pic_Gold_200")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_200;
        }
        else if (itemName == "Pic_Gold_400")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_400;
        }
        else if (itemName == "Pic_Gold_500")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gold_500;
        }
        else if (itemName == "Pic_Awake")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Awake;
        }
        else if (itemName == "Pic_Bomb")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Bomb;
        }
        else if (itemName == "Pic_Ice")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Ice;
        }
        else if (itemName == "Pic_Gem_5")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_5;
        }
        else if (itemName == "Pic_Gem_10")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_10;
        }
        else if (itemName == "Pic_Gem_15")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Gem_15;
        }
        else if (itemName == "Pic_Scarecrow")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Scarecrow;
        }
        else if (itemName == "Pic_Vaccine")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Vaccine;
        }
        else if (itemName == "Pic_Wind")
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_Wind;
        }
        else
        {
            return DAILY_LOGIN_ITEM_TYPE.Daily_Login_Item_None;
        }
    }


    public void Invoke_DailyItemStringToInt(string itemName)
    {
        // The element is a string, so += appends the decimal form of the enum value rather than
        // adding numbers. A negative value adds a "-" before its digits, which the parsers read
        // back as one code.
        DailyLoginPlugin.m_pIns.m_dailyItem[DailyLoginPlugin.m_pIns.m_tempDay] += (int)StringToType(itemName);
    }
}
