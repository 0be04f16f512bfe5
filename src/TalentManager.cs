/*
 * Drives the upgrade screen with its talent, weapon and magic tabs. It loads talent and weapon
 * objects from the TalentData singleton, lets the player select an entry, shows that entry's cost
 * and its current and next values, spends Coins or Gems from PlayerPrefs on upgrades and
 * purchases, and pushes the resulting combat stats into GameRunningData. Selection handlers set
 * nSeleted and call ProcessLogic, which redraws the active tab (nTab) through FreshUI_Tab01,
 * FreshUI_Weapon or FreshUI_Tab03; FreshState then refreshes level badges, stats and tip counters.
 * While the insufficient-funds dialog is open, bConfirming blocks most handlers until Invoke_Yes
 * or Invoke_No clears it, and tutorial steps in g_TeachStep_Talent redirect or block selections.
 * Update handles the back key and horizontal dragging of the visible table, and a delayed check
 * offers a daily gem bonus.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Methods such as UpgradeButton, Invoke_Yes, Invoke_No, Invoke_BuyWeapon and Table_03_Mana have no
/// caller in this class. Unity's SendMessage and Invoke look methods up by their string name, so
/// renaming one of these can break a caller without any compile error.
/// </summary>
public class TalentManager : MonoBehaviour {

    /// <summary>
    /// Receives the string messages Talent2Status, sent when the back key is pressed while this
    /// screen is the active state, and Load2MainMenu, sent by DeleteAllData and ReTeach.
    /// </summary>
    public GameObject GameUIController;
    /// <summary>
    /// Receives the tutorial messages StartTeachTalent, StartTeachMagic, StartTeachWeapon,
    /// StartShop, FinishUpgradeTalent, FinishUpgradeMagic and FinishWeapon, each at the matching
    /// point of g_TeachStep_Talent or from CheckTalentTeach.
    /// </summary>
    public GameObject TutorialManager;

    /// <summary>
    /// Daily gem bonus panel. Invoke_CheckCanShowDailyReward activates it, and Invoke_DayliyDone
    /// deactivates it once the bonus has been granted.
    /// </summary>
    public GameObject DailyGroup;

    /// <summary>
    /// CheckTips switches each of these badges on when at least one talent, weapon or magic entry
    /// can be acted on. The talent and magic badges receive the count through a FreshTipsNumber
    /// message; the weapon badge only turns on and off.
    /// </summary>
    public GameObject TalentTipsGroup;
    public GameObject WeaponTipsGroup;

    public GameObject MagicTipsGroup;

    /// <summary>
    /// These icons sit beside the price text. Each redraw sets them to match the currency of the
    /// displayed price: coins for talents, gems for magic, and either one for weapons.
    /// </summary>
    public GameObject CoinsIcon;
    public GameObject CostGroupCoins;
    public GameObject GemsIcon;

    /// <summary>
    /// Shown when the selected entry has reached its top level. FreshState, ProcessLogic and
    /// CloseAllTable hide it first, so it does not carry over to the next selection.
    /// </summary>
    public GameObject MaxGroup;
    /// <summary>
    /// Purchase group for weapons that are unlocked but not owned. WeaponGemsNumber and
    /// WeaponCoinssNumber hold the prices it shows.
    /// </summary>
    public GameObject WeaponBuyGroup;
    public SpriteText WeaponGemsNumber;
    public SpriteText WeaponCoinssNumber;

    /// <summary>
    /// Equip button. FreshUI_Weapon shows it for an owned weapon that differs from the one stored
    /// under PlayerPrefs CurrentEquip, TeachWeaponUI forces it on, and Invoke_Equip hides it after
    /// equipping.
    /// </summary>
    public GameObject EquipGroup;
    /// <summary>
    /// Magic equip button. FreshUI_Tab03 turns it on when the selected spell tier differs from the
    /// tier stored for its element, and Invoke_MagicEquip turns it off after equipping.
    /// </summary>
    public GameObject MagicEquip;

    public Camera CameraObject;
    public GameObject TagetObject;
    public GameObject ShopManager;
    public GameObject ConfrimUI;
    /// <summary>
    /// Set when the insufficient-funds dialog opens. While it is true, the selection, upgrade,
    /// purchase and drag handlers return early, and only Invoke_Yes, Invoke_No or InitUI clear it.
    /// </summary>
    private bool bConfirming;

    /// <summary>
    /// BackToMenu plays the animation of each object here just before it requests the loading
    /// scene.
    /// </summary>
    public GameObject[] TalentAnimation;

    /// <summary>
    /// Only one of these two is active in the dialog: Confirm_Coins when a coin price failed, and
    /// Confirm_Meat when a gem price failed.
    /// </summary>
    public GameObject Confirm_Coins;
    public GameObject Confirm_Meat;

    /// <summary>
    /// Prices displayed for the four special weapons in slots 19, 20, 21 and 22, in that order.
    /// Slot 20's price is shown with the coin icon and the others with the gem icon. The amount
    /// PurchaseWeapon actually deducts comes from each weapon's own m_GemsRequires or
    /// m_CoinsRequires.
    /// </summary>
    private int[] GemWeaponPrice = new int[] { 100, 50000, 250, 600 };

    public SpriteText LevelNumber;

    public SpriteText CostCoinsNumber;
    public SpriteText GemsNumber;
    public SpriteText CoinsNumber;

    /// <summary>
    /// Cost row and upgrade button for the talent and magic tabs. FreshUI_Tab01 and FreshUI_Tab03
    /// show them while the selected entry can still be upgraded, and ShowTable hides them for every
    /// tab except talents.
    /// </summary>
    public GameObject Group_Cost;
    public GameObject Btn_Upgrade;

    /// <summary>
    /// m_TalentList holds the talents at 0-8 (Strength, Agility, PowerShot, FatalBlow,
    /// PenetrateShot, StrikeShot, MultiArrow, ExtraEXP, ExtraGold) and the magic entries at 9-18
    /// (Mana, then Fire, Ice and Thunder for tier 1, tier 2 and tier 3). m_WeaponList holds
    /// Weapon_00..Weapon_18 at 0-18 and Weapon_97..Weapon_100 at 19-22. On the talent and weapon
    /// tabs these indices are the nSeleted values.
    /// </summary>
    private List<TalentBase> m_TalentList;
    private List<WeaponBase> m_WeaponList;

    /// <summary>
    /// The panel MoveTable drags horizontally. ShowTable points it at Classify[nTab] and loads that
    /// tab's x limits into Table_MinX and Table_MaxX.
    /// </summary>
    private GameObject MovementTable;
    /*For Drag*/
    public Camera m_Camera;

    /// <summary>
    /// Root object of this screen. MoveTable does nothing while it is inactive, and ShowShop and
    /// OpenWeaponShop hide it.
    /// </summary>
    public GameObject TalentUI;

    /// <summary>
    /// One panel per tab, indexed by nTab. CloseAllTable hides all of them and ShowTable activates
    /// the current one.
    /// </summary>
    public GameObject[] Classify;
    /// <summary>
    /// Talent cells, indexed like m_TalentList 0-8. They receive HideHalo and ShowHalo,
    /// HideGrayBackground, and FreshLevel_A and FreshLevel_B messages.
    /// </summary>
    public GameObject[] Classify_01;
    /// <summary>
    /// Weapon cells for slots 0-22. Besides halo and gray-background messages, they receive ShowE
    /// and HideE for the equipped marker and ShowLock for locked slots.
    /// </summary>
    public GameObject[] Classify_02;
    /// <summary>
    /// Magic cells 0-9: Mana at 0, then element by column and tier by row, so cell k matches
    /// m_TalentList[9 + k]. For example, Ice tier 2 is cell 5 and list entry 14.
    /// </summary>
    public GameObject[] Classify_03;

    private Vector3 m_ScreenCameraPosition;

    private Vector3 offset;

    /// <summary>
    /// Fetched in Start. The lists and every typed reference below come from it, and SaveTalentData
    /// persists levels after each upgrade press.
    /// </summary>
    TalentData m_TalentData;
    /// <summary>
    /// Typed views of list entries, cast in Start. Each cast must match the class stored at that
    /// index, otherwise Start throws InvalidCastException.
    /// </summary>
    Talent_Strength m_TalentStrength;
    Talent_Agility m_TalentAgility;
    Talent_PowerShot m_TalentPowerShot;
    Talent_FatalBlow m_TalentFatalBlow;
    Talent_PenetrateShot m_TalentPenetrateShot;
    Talent_StrikeShot m_TalentStrikeShot;
    Talent_ExtraGold m_TalentExtraGold;
    Talent_ExtraEXP m_TalentExtraEXP;
    Talent_MultiArrow m_TalentMultiArrow;

    //  magic
    Mana_01 m_Mana_01;
    Fire_01 m_Fire_01;
    Fire_02 m_Fire_02;
    Fire_03 m_Fire_03;
    Ice_01 m_Ice_01;
    Ice_02 m_Ice_02;
    Ice_03 m_Ice_03;
    Thunder_01 m_Thunder_01;
    Thunder_02 m_Thunder_02;
    Thunder_03 m_Thunder_03;

    /// <summary>
    /// Weapon views for slots 0-18 and for the four special weapons at 19-22. FreshWeaponLevel
    /// changes m_bLock and m_level through these references.
    /// </summary>
    Weapon_00 m_Weapon_00;
    Weapon_01 m_Weapon_01;
    Weapon_02 m_Weapon_02;
    Weapon_03 m_Weapon_03;
    Weapon_04 m_Weapon_04;
    Weapon_05 m_Weapon_05;
    Weapon_06 m_Weapon_06;
    Weapon_07 m_Weapon_07;
    Weapon_08 m_Weapon_08;
    Weapon_09 m_Weapon_09;
    Weapon_10 m_Weapon_10;
    Weapon_11 m_Weapon_11;
    Weapon_12 m_Weapon_12;
    Weapon_13 m_Weapon_13;
    Weapon_14 m_Weapon_14;
    Weapon_15 m_Weapon_15;
    Weapon_16 m_Weapon_16;
    Weapon_17 m_Weapon_17;
    Weapon_18 m_Weapon_18;
    Weapon_97 m_Weapon_97;
    Weapon_98 m_Weapon_98;
    Weapon_99 m_Weapon_99;
    Weapon_100 m_Weapon_100;
    /// <summary>
    /// Index of the selected entry in the current tab: a talent index 0-8, a weapon slot 0-22 or a
    /// magic cell 0-9. A value of -1 means nothing is selected, and FreshState, ProcessLogic and
    /// FreshUI_Tab03 then return early. CloseAllTable resets it to 0 on every tab switch.
    /// </summary>
    int nSeleted;
    /// <summary>
    /// Current tab: 0 talents, 1 weapons, 2 magic, and 3, 4 and 5 for the tables opened by
    /// ShowTab_04, ShowTab_05 and ShowTab_06. It selects the Classify panel, the drag limits, the
    /// redraw method and the branch UpgradeButton takes.
    /// </summary>
    int nTab;

    public SpriteText Tittle;
    public SpriteText Discrition;

    public SpriteText CurrentValue;
    public SpriteText NextValue;

    public SpriteText Precondition;

    public GameObject CurrentAndNext;
    public GameObject DiscritionUI;

    /// <summary>
    /// Multiplier applied to the per-frame pointer movement in MoveTable. Larger values move the
    /// table further for the same finger movement.
    /// </summary>
    public float TabMoveSpeed;

    /// <summary>
    /// Tab buttons. InitUI, TeachMagicUI and TeachWeaponUI first put all of them in state 1 and
    /// then put only the active tab in state 0.
    /// </summary>
    public UIRadioBtn[] RadioBtn_Tab;

    /// <summary>
    /// Prerequisite hint icons for talents 2-8. FreshUI_Tab01 uses index nSeleted - 2 for talents
    /// 2-5 (icons 0-3) and nSeleted - 3 for talents 6-8 (icons 3-5).
    /// </summary>
    public GameObject[] TalentPreIcons;

    /// <summary>
    /// Prerequisite hint icons for the tier-2 and tier-3 magic cells 4-9. Each one sits at index
    /// cell - 4 and is shown when its cell is below its top level but cannot yet be upgraded.
    /// </summary>
    public GameObject[] MagicPreIcons;

    /// <summary>
    /// Server time copied from DailyTime, and the last claim time read from PlayerPrefs
    /// LastLoginDateTime. Their difference decides whether the daily bonus is offered again.
    /// </summary>
    public System.DateTime m_currentDateTime;
    public System.DateTime m_lastLoginDateTime;
    /// <summary>
    /// Mirrors PlayerPrefs bExchange: it is true once the current day's bonus has been claimed.
    /// </summary>
    public bool m_bExchange = false;

    void Awake()
    {
    }
    /// <summary>
    /// Caches the data lists and typed entries, then opens the talent screen. The order matters:
    /// the typed references must be cast before FreshState, ShowTalent or CheckTips read them, and
    /// MovementTable must be set before the first Update reaches MoveTable.
    /// </summary>
    void Start()
    {
        // Cleared first because nearly every handler, including ShowTalent below, returns while
        // gLoading is true.
        GameRunningData.m_pIns.gLoading = false;
        TalentData.GetSingleton().GetTalentData();
        // Loads the saved talent data into the singleton before its lists are read below.
        EquipGroup.SetActiveRecursively(false);
        CoinsNumber.Text = "" + PlayerPrefs.GetInt("Coins");
        GemsNumber.Text = "" + PlayerPrefs.GetInt("Gems");
        // With nSeleted at -1, the FreshState call below returns at once and ProcessLogic only
        // clears icons and prices. The first full redraw comes from ShowTalent, whose ShowTab_01
        // sets nSeleted to 0 through CloseAllTable.
        nSeleted = -1;
        m_TalentList = new List<TalentBase>();
        m_TalentData = TalentData.GetSingleton();
        m_TalentList = m_TalentData.GetTalentList();
        m_WeaponList = new List<WeaponBase>();
        m_WeaponList = m_TalentData.GetWeaponList();
        // The list order differs from the order of the typed fields at the end: MultiArrow is at
        // 6, ExtraEXP at 7 and ExtraGold at 8. These are the same numbers the Table_01 handlers
        // assign to nSeleted.
        m_TalentStrength = (Talent_Strength)m_TalentList[0];
        m_TalentAgility = (Talent_Agility)m_TalentList[1];
        m_TalentPowerShot = (Talent_PowerShot)m_TalentList[2];
        m_TalentFatalBlow = (Talent_FatalBlow)m_TalentList[3];
        m_TalentPenetrateShot = (Talent_PenetrateShot)m_TalentList[4];
        m_TalentStrikeShot = (Talent_StrikeShot)m_TalentList[5];
        m_TalentExtraGold = (Talent_ExtraGold)m_TalentList[8];
        m_TalentExtraEXP = (Talent_ExtraEXP)m_TalentList[7];
        m_TalentMultiArrow = (Talent_MultiArrow)m_TalentList[6];

        //     magic
        m_Mana_01 = (Mana_01)m_TalentList[9];
        // Magic entries are stored tier by tier: 10-12 are Fire, Ice and Thunder at tier 1, 13-15
        // at tier 2, and 16-18 at tier 3.
        m_Fire_01 = (Fire_01)m_TalentList[10];
        m_Ice_01 = (Ice_01)m_TalentList[11];
        m_Thunder_01 = (Thunder_01)m_TalentList[12];

        m_Fire_02 = (Fire_02)m_TalentList[13];
        m_Ice_02 = (Ice_02)m_TalentList[14];
        m_Thunder_02 = (Thunder_02)m_TalentList[15];

        m_Fire_03 = (Fire_03)m_TalentList[16];
        m_Ice_03 = (Ice_03)m_TalentList[17];
        m_Thunder_03 = (Thunder_03)m_TalentList[18];

        // Slots 19-22 hold Weapon_97, Weapon_98, Weapon_99 and Weapon_100, so for these four the
        // slot number and the class number differ.
        m_Weapon_00 = (Weapon_00)m_WeaponList[0];
        m_Weapon_01 = (Weapon_01)m_WeaponList[1];
        m_Weapon_02 = (Weapon_02)m_WeaponList[2];
        m_Weapon_03 = (Weapon_03)m_WeaponList[3];
        m_Weapon_04 = (Weapon_04)m_WeaponList[4];
        m_Weapon_05 = (Weapon_05)m_WeaponList[5];
        m_Weapon_06 = (Weapon_06)m_WeaponList[6];
        m_Weapon_07 = (Weapon_07)m_WeaponList[7];
        m_Weapon_08 = (Weapon_08)m_WeaponList[8];
        m_Weapon_09 = (Weapon_09)m_WeaponList[9];
        m_Weapon_10 = (Weapon_10)m_WeaponList[10];
        m_Weapon_11 = (Weapon_11)m_WeaponList[11];
        m_Weapon_12 = (Weapon_12)m_WeaponList[12];
        m_Weapon_13 = (Weapon_13)m_WeaponList[13];
        m_Weapon_14 = (Weapon_14)m_WeaponList[14];
        m_Weapon_15 = (Weapon_15)m_WeaponList[15];
        m_Weapon_16 = (Weapon_16)m_WeaponList[16];
        m_Weapon_17 = (Weapon_17)m_WeaponList[17];
        m_Weapon_18 = (Weapon_18)m_WeaponList[18];
        m_Weapon_97 = (Weapon_97)m_WeaponList[19];
        m_Weapon_98 = (Weapon_98)m_WeaponList[20];
        m_Weapon_99 = (Weapon_99)m_WeaponList[21];
        m_Weapon_100 = (Weapon_100)m_WeaponList[22];

        FreshState();

        bMoving = false;
        // MoveTable converts pointer positions through this camera.
        m_Camera = Camera.mainCamera;

        // MoveTable drags the talent panel until ShowTable selects the panel for the current tab.
        MovementTable = Classify[0];

        nSeleted = -1;

        ProcessLogic();

        // Activates the talent UI, selects Strength on tab 0, and performs the first real redraw
        // and stat push.
        ShowTalent();

        // Starts at most one tutorial, decided by the stage, coins, gems and the tutorial flags in
        // PlayerPrefs.
        CheckTalentTeach();

        // Normal speed is required because Invoke, used by the daily check, runs on scaled time
        // and never fires while timeScale is 0.
        Time.timeScale = 1.0f;

        // Cleared here; it becomes true only when the daily panel is actually shown.
        GameRunningData.m_pIns.ShowDailyBonus = false;

        // The check runs two seconds later and keeps rescheduling itself every two seconds until
        // DailyTime reports a result of 1.
        CheckDailySystem();
    }


    /// <summary>
    /// Entry point for the daily bonus check. Invoke calls the method by its string name, so the
    /// method name must stay unchanged.
    /// </summary>
    public void CheckDailySystem()
    {
        Invoke("Invoke_CheckCanShowDailyReward", 2);
    }

    /// <summary>
    /// Offers the daily gem bonus once the server time is known. It resets the claimed flag when at
    /// least one whole day has passed since the last claim. It then shows DailyGroup only if the
    /// bonus is unclaimed, no tutorial is running and this screen is the active UI state.
    /// </summary>
    public void Invoke_CheckCanShowDailyReward()
    {
        // Returning here does not reschedule, so if loading is in progress at that moment no
        // further check happens until CheckDailySystem is called again.
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        // A result of 1 is the only value that proceeds; any other value retries two seconds
        // later.
        if (DailyTime.m_pIns.m_getInternetTimeResult == 1)
        {
            string tempString = PlayerPrefs.GetString("LastLoginDateTime", "01/01/0001");

            if (tempString != string.Empty)
            {
                m_lastLoginDateTime = DailyTime.m_pIns.StringToDateTime(tempString);
            }

            Debug.Log(":  m_bExchange  " + m_bExchange);
            m_currentDateTime = DailyTime.m_pIns.m_currentDateTime;

            // TimeSpan.Days is the whole-day part, truncated. Times 30 hours apart give Days 1 and
            // reset the flag; 23 hours apart give 0 and keep it. A current time earlier than the
            // stored one gives a negative span and also keeps it.
            System.TimeSpan ts = m_currentDateTime - m_lastLoginDateTime;

            Debug.Log(":   ts " + ts);
            if (ts.Days >= 1)
            {
                // Allow user to login and reset bonus flag
         
                 PlayerPrefs.SetInt("bExchange", 0);
            }

            // A stored 0, or no key at all, means unclaimed; any other value counts as claimed.
            int nExchangeFlag = 0;
            nExchangeFlag = PlayerPrefs.GetInt("bExchange", 0);
            if (nExchangeFlag == 0)
            {
                m_bExchange = false;
            }
            else
            {
                m_bExchange = true;
            }

            // All three conditions must hold; otherwise the check ends here and is not repeated.
            if (!m_bExchange)
            {
                if (!GameRunningData.m_pIns.g_IsTutorial)
                {
                    if (GameRunningData.m_pIns.m_State == UI_STATE.UI_TALENT)
                    {
                        // With gLoading true, Update, ProcessLogic, UpgradeButton and the buy and
                        // equip handlers ignore input until Invoke_DayliyDone clears it, so the
                        // panel has to be answered first.
                        GameRunningData.m_pIns.gLoading = true;
                        DailyGroup.SetActive(true);
                        GameRunningData.m_pIns.ShowDailyBonus = true;
                    }
                }
            }
        }
        else
        {
            Invoke("Invoke_CheckCanShowDailyReward", 2);
        }
    }

    /// <summary>
    /// Grants the daily bonus of 3 gems, redraws, hides the panel and releases the gLoading lock.
    /// It records the claim both as bExchange 1 and as the current server time, which the next
    /// check compares against.
    /// </summary>
    private void Invoke_DayliyDone()
    {
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 3);

        FreshState();

        DailyGroup.SetActive(false);
        GameRunningData.m_pIns.gLoading = false;

        GameRunningData.m_pIns.ShowDailyBonus = false;

        PlayerPrefs.SetInt("bExchange", 1);

        // Saved with DateTime.ToString, which formats by the current culture; the next check reads
        // it back through DailyTime.StringToDateTime.
        m_lastLoginDateTime = m_currentDateTime;
        PlayerPrefs.SetString("LastLoginDateTime", m_lastLoginDateTime.ToString());

    }

    /// <summary>
    /// Resets the header for a fresh visit. It closes the confirm dialog, copies the saved stage
    /// from PlayerPrefs Level into GameRunningData, shows the coin and gem totals and marks the
    /// first tab button as active.
    /// </summary>
    private void InitUI()
    {
        bConfirming = false;
        // Clearing bConfirming together with the dialog releases every handler an unanswered
        // dialog would otherwise keep blocked.
        ConfrimUI.SetActiveRecursively(false);
        GameRunningData.m_pIns.m_CurrentStage = PlayerPrefs.GetInt("Level");

        LevelNumber.Text = GameRunningData.m_pIns.m_CurrentStage + "";

        CoinsNumber.Text = "" + PlayerPrefs.GetInt("Coins");
        GemsNumber.Text = "" + PlayerPrefs.GetInt("Gems");

        for (int i = 0; i < RadioBtn_Tab.Length; ++i)
        {
            RadioBtn_Tab[i].SetState(1);
        }
        RadioBtn_Tab[0].SetState(0);

    }
 
    /// <summary>
    /// Redraws the weapon tab for the selected slot. It first clears prices and icons, moves the
    /// equipped marker to the slot in PlayerPrefs CurrentEquip, and sets the gray backgrounds from
    /// lock and ownership. It then decides whether to show the equip button, the buy group with its
    /// price, or the precondition text. Slot 0, slots 1-18 and slots 19-22 follow different rules.
    /// </summary>
    void FreshUI_Weapon()
    {
        // Runs before any weapon level or lock below is read. FreshUIAfterEquip reaches this point
        // right after PurchaseWeapon writes a level to PlayerPrefs.
        m_TalentData.GetWeaponData();

        // The precondition text is cleared first and set again only for a locked slot in 1-18.
        Precondition.Text = string.Empty;

        WeaponGemsNumber.Text = string.Empty;
        WeaponCoinssNumber.Text = string.Empty;
        CoinsIcon.active = false;
        GemsIcon.active = false;
        WeaponBuyGroup.SetActiveRecursively(false);

        // Must be a valid slot, 0-22, because it indexes Classify_02 directly below. An absent key
        // reads as 0, the starting weapon.
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");

        for (int i = 0; i < Classify_02.Length; ++i)
        {
            if (Classify_02[i] != null)
            {
                Classify_02[i].SendMessage("HideE");
            }
        }

        if (Classify_02[nEquipedIndex] != null)
        {
            Classify_02[nEquipedIndex].SendMessage("ShowE");
        }

        // Title and description come from the weapon entry. The current and next value row stays
        // hidden on this tab.
        if (nSeleted >= 0 && m_WeaponList[nSeleted] != null) 
        {
            Tittle.Text = m_WeaponList[nSeleted].m_name + string.Empty;
            Discrition.Text = m_WeaponList[nSeleted].m_description + string.Empty;
            DiscritionUI.SetActiveRecursively(true);
            CurrentAndNext.SetActiveRecursively(false);
        }
        else
        {
            DiscritionUI.SetActiveRecursively(false);
            CurrentAndNext.SetActiveRecursively(false);
        }

        // Slot 1 only needs the lock test; slots 2-18 in the loop also turn gray again while
        // unowned (level 0).
        if (m_Weapon_01.m_bLock == false)
        {
            Classify_02[1].SendMessage("HideGrayBackground");
        }

        // With 23 weapon cells, the bound Length - 4 stops at slot 18 and leaves slots 19-22 to
        // the checks after the loop. Hiding the gray background and then showing it again leaves
        // weapons that are unlocked but unowned gray.
        for (int i = 2; i < Classify_02.Length-4; ++i)
        {
            if (m_WeaponList[i].m_bLock == false)
            {
                Classify_02[i].SendMessage("HideGrayBackground");

                if (m_WeaponList[i].m_level <= 0)
                {
                    Classify_02[i].SendMessage("ShowGrayBackground");
                }
            }
        }



        // Special weapons 19-22 have no lock test; they stay gray until owned.
        if (m_Weapon_97.m_level > 0)
        {
            Classify_02[19].SendMessage("HideGrayBackground");
        }
        else
        {
            Classify_02[19].SendMessage("ShowGrayBackground");
        }

        if (m_Weapon_98.m_level > 0)
        {
            Classify_02[20].SendMessage("HideGrayBackground");
        }
        else
        {
            Classify_02[20].SendMessage("ShowGrayBackground");
        }
        
        if (m_Weapon_99.m_level > 0)
        {
            Classify_02[21].SendMessage("HideGrayBackground");
        }
        else
        {
            Classify_02[21].SendMessage("ShowGrayBackground");
        }

        if (m_Weapon_100.m_level > 0)
        {
            Classify_02[22].SendMessage("HideGrayBackground");
        }
        else
        {
            Classify_02[22].SendMessage("ShowGrayBackground");
        }

        //  ask if it is under teach
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 1)
        {
            // During a tutorial step only slot 1 gets the equip and buy controls; any other
            // selection keeps just the title and description set above.
            return;
        }
        if (nSeleted == 0)
        {
            // Slot 0 is always treated as owned: a level of 0 or less is raised to 1 in memory.
            if (m_Weapon_00.m_level <= 0)
            {
                m_Weapon_00.m_level = 1;
            }

            if (m_Weapon_00.m_level > 0)
            {
                // The equip button appears only when this slot is not already the equipped one;
                // the same test repeats for every owned case below.
                if (nEquipedIndex != nSeleted)
                {
                    EquipGroup.SetActiveRecursively(true);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);
                }

                WeaponGemsNumber.Text = string.Empty;
                WeaponCoinssNumber.Text = string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
            }
        }
        else if (nSeleted > 0 && nSeleted < 19)
        {
            // Locked slots show their precondition text. Unlocked slots show either the equip
            // button, when owned, or the buy group, when not owned.
            if (m_WeaponList[nSeleted].m_bLock == false)
            {
                if (m_WeaponList[nSeleted].m_level > 0)
                {
                    if (nEquipedIndex != nSeleted)
                    {
                        EquipGroup.SetActiveRecursively(true);
                    }
                    else
                    {
                        EquipGroup.SetActiveRecursively(false);
                    }
                    Classify_02[nSeleted].SendMessage("HideGrayBackground");

                    WeaponGemsNumber.Text = string.Empty;
                    WeaponBuyGroup.SetActiveRecursively(false);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);

                    // Slots 1, 4, 7, 10, 13 and 16 are the first weapon of each unlock tier.
                    // FreshWeaponLevel gives them level 1 when their tier opens, so this branch
                    // shows them no buy group.
                    if (nSeleted != 1  &&  nSeleted != 4  &&  nSeleted != 7  &&  nSeleted != 10  &&  nSeleted != 13  &&  nSeleted != 16)
                    {
                        WeaponBuyGroup.SetActiveRecursively(true);

                        // A price of 0 hides that currency's icon, so a weapon can show a coin
                        // price, a gem price or both.
                        if (m_WeaponList[nSeleted].m_CoinsRequires > 0)
                        {
                            CoinsIcon.active = true;
                            WeaponCoinssNumber.Text = m_WeaponList[nSeleted].m_CoinsRequires + string.Empty;
                        }
                        else
                        {
                            CoinsIcon.active = false;
                        }

                        if (m_WeaponList[nSeleted].m_GemsRequires > 0)
                        {
                            GemsIcon.active = true;
                            WeaponGemsNumber.Text = m_WeaponList[nSeleted].m_GemsRequires + string.Empty;
                        }
                        else
                        {
                            GemsIcon.active = false;
                        }
                    }
                }
            }
            else
            {
                EquipGroup.SetActiveRecursively(false);

                WeaponGemsNumber.Text = (m_WeaponList[nSeleted].m_CoinsRequires) + string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
                // Shows the unlock requirement text stored on the weapon entry.
                Precondition.Text = m_WeaponList[nSeleted].m_precondition + string.Empty;
            }
        }
        else if (nSeleted == 19)
        {
            // Slots 19-22 show the fixed display prices from GemWeaponPrice when they are not
            // owned.
            if (m_Weapon_97.m_level > 0)
            {
                if (nEquipedIndex != nSeleted)
                {
                    EquipGroup.SetActiveRecursively(true);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);
                }

                Classify_02[nSeleted].SendMessage("HideGrayBackground");

                WeaponGemsNumber.Text = string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
            }
            else
            {
                EquipGroup.SetActiveRecursively(false);
                WeaponGemsNumber.Text = (GemWeaponPrice[0]) + string.Empty;                
                WeaponBuyGroup.SetActiveRecursively(true);
                CoinsIcon.active = false;
                GemsIcon.active = true;
            }
        }
        else if (nSeleted == 20)
        {
            if (m_Weapon_98.m_level > 0)
            {
                if (nEquipedIndex != nSeleted)
                {
                    EquipGroup.SetActiveRecursively(true);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);
                }

                Classify_02[nSeleted].SendMessage("HideGrayBackground");

                WeaponGemsNumber.Text = string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
            }
            else
            {
                EquipGroup.SetActiveRecursively(false);
                // Slot 20 is priced in coins, so its branch shows the coin icon instead of the gem
                // icon.
                WeaponGemsNumber.Text = (GemWeaponPrice[1]) + string.Empty;                
                WeaponBuyGroup.SetActiveRecursively(true);
                CoinsIcon.active = true;
                GemsIcon.active = false;
            }
        }
        else if (nSeleted == 21)
        {
            if (m_Weapon_99.m_level > 0)
            {
                if (nEquipedIndex != nSeleted)
                {
                    EquipGroup.SetActiveRecursively(true);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);
                }

                Classify_02[nSeleted].SendMessage("HideGrayBackground");

                WeaponGemsNumber.Text = string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
            }
            else
            {
                EquipGroup.SetActiveRecursively(false);
                WeaponGemsNumber.Text = (GemWeaponPrice[2]) + string.Empty;                
                WeaponBuyGroup.SetActiveRecursively(true);
                CoinsIcon.active = false;
                GemsIcon.active = true;
            }
        }
        else if (nSeleted == 22)
        {
            if (m_Weapon_100.m_level > 0)
            {
                if (nEquipedIndex != nSeleted)
                {
                    EquipGroup.SetActiveRecursively(true);
                }
                else
                {
                    EquipGroup.SetActiveRecursively(false);
                }

                WeaponGemsNumber.Text = string.Empty;
                WeaponBuyGroup.SetActiveRecursively(false);
            }
            else
            {
                EquipGroup.SetActiveRecursively(false);
                WeaponGemsNumber.Text = (GemWeaponPrice[3]) + string.Empty;                
                WeaponBuyGroup.SetActiveRecursively(true);
                CoinsIcon.active = false;
                GemsIcon.active = true;
            }
        }
    }

    /// <summary>
    /// Recomputes the lock flag of the tier-2 and tier-3 spells from current levels; m_loaded true
    /// means locked. Tier 2 needs Mana at 3 or more and its tier-1 spell at 3 or more. Tier 3 needs
    /// Mana at 5 or more and its tier-2 spell at 2 or more. Example: Mana 4, Fire_01 3 and Fire_02
    /// 2 unlock Fire_02 (entry 13), but Fire_03 (entry 16) stays locked because Mana is below 5.
    /// </summary>
    void FreshMagicLevel()
    {
        if (m_TalentList[9].m_level >= 3 && m_TalentList[10].m_level >= 3)
        {
            m_TalentList[13].m_loaded = false;
        }
        else
        {
            m_TalentList[13].m_loaded = true;
        }

        if (m_TalentList[9].m_level >= 5 && m_TalentList[13].m_level >= 2)
        {
            m_TalentList[16].m_loaded = false;
        }
        else
        {
            m_TalentList[16].m_loaded = true;
        }

        if (m_TalentList[11].m_level >= 3 && m_TalentList[9].m_level >= 3)
        {
            m_TalentList[14].m_loaded = false;
        }
        else
        {
            m_TalentList[14].m_loaded = true;
        }

        if (m_TalentList[14].m_level >= 2 && m_TalentList[9].m_level >= 5)
        {
            m_TalentList[17].m_loaded = false;
        }
        else
        {
            m_TalentList[17].m_loaded = true;
        }

        if (m_TalentList[12].m_level >= 3 && m_TalentList[9].m_level >= 3)
        {
            m_TalentList[15].m_loaded = false;
        }
        else
        {
            m_TalentList[15].m_loaded = true;
        }

        if (m_TalentList[15].m_level >= 2 && m_TalentList[9].m_level >= 5)
        {
            m_TalentList[18].m_loaded = false;
        }
        else
        {
            m_TalentList[18].m_loaded = true;
        }
    }

    /// <summary>
    /// Redraws the magic tab for the selected cell. It sets the equipped markers per element and
    /// the unlock state of the tier-2 and tier-3 cells, then the title and description. Next it
    /// shows the upgrade button with the gem cost, the max marker or the prerequisite icon for the
    /// selected cell. It ends by writing every spell's values into GameRunningData.
    /// </summary>
    void FreshUI_Tab03()
    {
        Precondition.Text = string.Empty;

        // Hint icons are cleared even when nothing is selected; everything after the nSeleted
        // check needs a valid cell.
        for (int i = 0; i < MagicPreIcons.Length; ++i)
        {
            MagicPreIcons[i].SetActiveRecursively(false);
        }

        if (nSeleted < 0)
        {
            return;
        }

        GemsIcon.active = false;
        CoinsIcon.active = false;

        Btn_Upgrade.SetActiveRecursively(false);
        CurrentAndNext.SetActiveRecursively(true);
        MagicEquip.active = false;

        for (int i = 0; i < Classify_03.Length; ++i)
        {
            if (Classify_03[i] != null)
            {
                Classify_03[i].SendMessage("HideE");
            }
        }

        // Each element stores its equipped tier as 0, 1 or 2, and the marker goes on cell base + 3
        // * tier, where the base is 1 for Fire, 2 for Ice and 3 for Thunder. Example:
        // CurrentMagicEquip_Ice 1 puts the marker on cell 5, Ice tier 2. Any other stored value
        // marks no cell for that element.
        if (PlayerPrefs.GetInt("CurrentMagicEquip_Fire") == 0)
        {
            if (Classify_03[1] != null)
            {
                Classify_03[1].SendMessage("ShowE");
            }
        }
        else if(PlayerPrefs.GetInt("CurrentMagicEquip_Fire") == 1)
        {
            if (Classify_03[4] != null)
            {
                Classify_03[4].SendMessage("ShowE");
            }
        }
        else if(PlayerPrefs.GetInt("CurrentMagicEquip_Fire")==2)
        {
            if (Classify_03[7] != null)
            {
                Classify_03[7].SendMessage("ShowE");
            }
        }

        if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") == 0)
        {
            if (Classify_03[2] != null)
            {
                Classify_03[2].SendMessage("ShowE");
            }
        }
        else if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") == 1)
        {
            if (Classify_03[5] != null)
            {
                Classify_03[5].SendMessage("ShowE");
            }
        }
        else if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") == 2)
        {
            if (Classify_03[8] != null)
            {
                Classify_03[8].SendMessage("ShowE");
            }
        }

        if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") == 0)
        {
            if (Classify_03[3] != null)
            {
                Classify_03[3].SendMessage("ShowE");
            }
        }
        else if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") == 1)
        {
            if (Classify_03[6] != null)
            {
                Classify_03[6].SendMessage("ShowE");
            }
        }
        else if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") == 2)
        {
            if (Classify_03[9] != null)
            {
                Classify_03[9].SendMessage("ShowE");
            }
        }

        // Same unlock rules as FreshMagicLevel. Here each newly unlocked cell also gets its gray
        // background cleared.
        if (m_TalentList[9].m_level >= 3 && m_TalentList[10].m_level >= 3)
        {
            if (Classify_03[4] != null)
            {
                Classify_03[4].SendMessage("HideGrayBackground");
            }
            m_TalentList[13].m_loaded = false;
        }
        else
        {
            m_TalentList[13].m_loaded = true;
        }

        if (m_TalentList[9].m_level >= 5 && m_TalentList[13].m_level >= 2)
        {
            if (Classify_03[7] != null)
            {
                Classify_03[7].SendMessage("HideGrayBackground");
            }
            m_TalentList[16].m_loaded = false;
        }
        else
        {
            m_TalentList[16].m_loaded = true;
        }

        if (m_TalentList[11].m_level >= 3 && m_TalentList[9].m_level >= 3)
        {
            if (Classify_03[5] != null)
            {
                Classify_03[5].SendMessage("HideGrayBackground");
            }
            m_TalentList[14].m_loaded = false;
        }
        else
        {
            m_TalentList[14].m_loaded = true;
        }

        if (m_TalentList[14].m_level >= 2 && m_TalentList[9].m_level >= 5)
        {
            if (Classify_03[8] != null)
            {
                Classify_03[8].SendMessage("HideGrayBackground");
            }
            m_TalentList[17].m_loaded = false;
        }
        else
        {
            m_TalentList[17].m_loaded = true;
        }

        if (m_TalentList[12].m_level >= 3 && m_TalentList[9].m_level >= 3)
        {
            if (Classify_03[6] != null)
            {
                Classify_03[6].SendMessage("HideGrayBackground");
            }
            m_TalentList[15].m_loaded = false;
        }
        else
        {
            m_TalentList[15].m_loaded = true;
        }

        if (m_TalentList[15].m_level >= 2 && m_TalentList[9].m_level >= 5)
        {
            if (Classify_03[9] != null)
            {
                Classify_03[9].SendMessage("HideGrayBackground");
            }
            m_TalentList[18].m_loaded = false;
        }
        else
        {
            m_TalentList[18].m_loaded = true;
        }

        // The cell index plus Classify_01.Length addresses m_TalentList. With nine talent cells,
        // magic cell 0 maps to entry 9 (Mana) and cell 9 maps to entry 18.
        if (m_TalentList[nSeleted + Classify_01.Length] != null)
        {
            Tittle.Text = m_TalentList[nSeleted + Classify_01.Length].m_name + string.Empty;
            Discrition.Text = m_TalentList[nSeleted + Classify_01.Length].m_description + string.Empty;
            DiscritionUI.SetActiveRecursively(true);
        }
        else
        {
            DiscritionUI.SetActiveRecursively(false);
        }

        //  ask if it is under teach
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 1)
        {
            // While a tutorial step is active, only the Fire_01 cell (1) gets upgrade controls and
            // the stat push below.
            return;
        }
        if (nSeleted == 0)
        {
            // Magic stops one level short of MaxLevel: upgrades are offered while m_level <
            // MaxLevel - 1, and the max marker shows at m_level == MaxLevel - 1. For example,
            // MaxLevel 6 allows upgrades up to level 5.
            if (m_Mana_01.m_level < m_Mana_01.MaxLevel - 1)
            {
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               


                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                // The shared cost text holds the gem price here; hiding CostGroupCoins and showing
                // GemsIcon marks it as gems.
                CostCoinsNumber.Text = string.Empty + m_Mana_01.Require();

                CurrentValue.Text = m_Mana_01.Value(m_Mana_01.m_level) + string.Empty;
                NextValue.Text = m_Mana_01.Value(m_Mana_01.m_level + 1) + string.Empty;
            }
            else
            {
                Group_Cost.SetActive(false);

                if (m_Mana_01.m_level == m_Mana_01.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }

                CurrentAndNext.SetActiveRecursively(false);
            }
        }

        else if (nSeleted == 1)
        {
            // The equip button appears when Fire is equipped at a tier other than 0.
            if (PlayerPrefs.GetInt("CurrentMagicEquip_Fire") != 0)
            {
                MagicEquip.active = true;
            }

            if (m_Fire_01.m_level < m_Fire_01.MaxLevel - 1)
            {
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Fire_01.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                if (m_Fire_01.m_level == m_Fire_01.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 2)
        {
            if (m_Ice_01.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") != 0)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Ice_01.m_level < m_Ice_01.MaxLevel - 1)
            {
                Btn_Upgrade.SetActiveRecursively(true);
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               


                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Ice_01.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                if (m_Ice_01.m_level == m_Ice_01.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 3)
        {
            if (m_Thunder_01.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") != 0)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Thunder_01.m_level < m_Thunder_01.MaxLevel - 1)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Thunder_01.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                if (m_Thunder_01.m_level == m_Thunder_01.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 4)
        {
            if (m_Fire_02.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Fire") != 1)
                {
                    MagicEquip.active = true;
                }
            }

            // Tier-2 cells need both prerequisites as well as the level cap. When they fail below
            // the cap, the cost is hidden and the cell's hint icon at nSeleted - 4 is shown
            // instead; for Fire_02 that is icon 0.
            if (m_Fire_02.m_level < m_Fire_02.MaxLevel - 1 && m_Fire_01.m_level >= 3 && m_Mana_01.m_level >= 3)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
                


                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Fire_02.Require();                
            }
            else
            {
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Fire_02.m_level == m_Fire_02.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 5)
        {
            if (m_Ice_02.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") != 1)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Ice_02.m_level < m_Ice_02.MaxLevel - 1 && m_Ice_01.m_level >= 3 && m_Mana_01.m_level >= 3)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Ice_02.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Ice_02.m_level == m_Ice_02.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 6)
        {
            if (m_Thunder_02.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") != 1)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Thunder_02.m_level < m_Thunder_02.MaxLevel - 1 && m_Thunder_01.m_level >= 3 && m_Mana_01.m_level >= 3)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Thunder_02.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Thunder_02.m_level == m_Thunder_02.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 7)
        {
            if (m_Fire_03.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Fire") != 2)
                {
                    MagicEquip.active = true;
                }
            }

            // Tier 3 requires the element's tier-2 spell at 2 or more and Mana at 5 or more, the
            // same rule FreshMagicLevel uses for the lock flag.
            if (m_Fire_03.m_level < m_Fire_03.MaxLevel - 1 && m_Fire_02.m_level >= 2 && m_Mana_01.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
              

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Fire_03.Require();
            }
            else
            {
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Fire_03.m_level == m_Fire_03.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }


            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 8)
        {
            if (m_Ice_03.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") != 2)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Ice_03.m_level < m_Ice_03.MaxLevel - 1 && m_Ice_02.m_level >= 2 && m_Mana_01.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
                

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Ice_03.Require();
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Ice_03.m_level == m_Ice_03.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }

            CurrentAndNext.SetActiveRecursively(false);
        }

        else if (nSeleted == 9)
        {
            if (m_Thunder_03.m_level > 0)
            {
                if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") != 2)
                {
                    MagicEquip.active = true;
                }
            }

            if (m_Thunder_03.m_level < m_Thunder_03.MaxLevel - 1 && m_Thunder_02.m_level >= 2 && m_Mana_01.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
                

                CoinsIcon.active = false;
                GemsIcon.active = true;
                CostGroupCoins.active = false;
                CostCoinsNumber.Text = string.Empty + m_Thunder_03.Require();
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);

                GemsIcon.active = false;

                if (m_Thunder_03.m_level == m_Thunder_03.MaxLevel - 1)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    MagicPreIcons[nSeleted - 4].SetActiveRecursively(true);
                }
            }

            CurrentAndNext.SetActiveRecursively(false);
        }
        else
        {
            Btn_Upgrade.active = false;
            Group_Cost.SetActive(false);
            CurrentAndNext.SetActiveRecursively(false);
            GemsIcon.active = false;
        }

        // Pushes every spell's Value and RealValue into GameRunningData, each taken at that
        // spell's own level, so the game sees current magic stats after any redraw that gets past
        // the tutorial check.
        GameRunningData.m_pIns.Mana = m_Mana_01.Value(m_Mana_01.m_level);

        GameRunningData.m_pIns.Fire_01 = m_Fire_01.Value(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01 = m_Ice_01.Value(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01 = m_Thunder_01.Value(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_01_DeltaTime = m_Fire_01.RealValue(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01_DeltaTime = m_Ice_01.RealValue(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01_DeltaTime = m_Thunder_01.RealValue(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_02 = m_Fire_02.Value(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02 = m_Ice_02.Value(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02 = m_Thunder_02.Value(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_02_DeltaTime = m_Fire_02.RealValue(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02_DeltaTime = m_Ice_02.RealValue(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02_DeltaTime = m_Thunder_02.RealValue(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_03 = m_Fire_03.Value(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03 = m_Ice_03.Value(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03 = m_Thunder_03.Value(m_Thunder_03.m_level);

        GameRunningData.m_pIns.Fire_03_DeltaTime = m_Fire_03.RealValue(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03_DeltaTime = m_Ice_03.RealValue(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03_DeltaTime = m_Thunder_03.RealValue(m_Thunder_03.m_level);        
    }

    /// <summary>
    /// Redraws the talent tab. It clears hint icons, unlocks talent cells whose prerequisites are
    /// met and fills the title and description. For the selected talent it then shows the upgrade
    /// button with coin cost and current and next values, the max marker, or the prerequisite icon.
    /// Finally it writes the talent-derived stats into GameRunningData. Displayed values include
    /// the equipped weapon's bonus levels.
    /// </summary>
    void FreshUI_Tab01()
    {
        Precondition.Text = string.Empty;

        for (int i = 0; i < TalentPreIcons.Length; ++i)
        {
            TalentPreIcons[i].SetActiveRecursively(false);
        }

        // Talent costs are coins, so the coin cost group and icon are on and the gem icon is off
        // for this tab.
        CostGroupCoins.active = true;
        CoinsIcon.active = true;
        GemsIcon.active = false;
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");

        Btn_Upgrade.SetActiveRecursively(false);
        // The current and next row starts visible and is hidden again for entries at the cap or
        // still locked.
        CurrentAndNext.SetActiveRecursively(true);

        // Unlock rules, where m_loaded false means unlocked. PowerShot and FatalBlow need Strength
        // 5, and PenetrateShot and StrikeShot need Agility 5. MultiArrow needs PowerShot or
        // FatalBlow at 5, ExtraEXP needs PenetrateShot or StrikeShot at 5, and ExtraGold needs
        // MultiArrow or ExtraEXP at 5. Example: Strength 5 and Agility 3 unlock only cells 2 and
        // 3.
        if (nSeleted >= 0 && nTab == 0)
        {
            if (m_TalentList[0].m_level >= 5)
            {
                if (Classify_01[2] != null && nTab == 0)
                {
                    Classify_01[2].SendMessage("HideGrayBackground");
                }

                if (Classify_01[3] != null && nTab == 0)
                {
                    Classify_01[3].SendMessage("HideGrayBackground");
                }
                m_TalentList[2].m_loaded = false;
                m_TalentList[3].m_loaded = false;
            }
            else
            {
                m_TalentList[2].m_loaded = true;
                m_TalentList[3].m_loaded = true;
            }

            if (m_TalentList[1].m_level >= 5)
            {
                if (Classify_01[4] != null)
                {
                    Classify_01[4].SendMessage("HideGrayBackground");
                }

                if (Classify_01[5] != null)
                {
                    Classify_01[5].SendMessage("HideGrayBackground");
                }
                m_TalentList[4].m_loaded = false;
                m_TalentList[5].m_loaded = false;
            }
            else
            {
                m_TalentList[4].m_loaded = true;
                m_TalentList[5].m_loaded = true;
            }

            if (m_TalentList[2].m_level >= 5 || m_TalentList[3].m_level >= 5)
            {
                if (Classify_01[6] != null)
                {
                    Classify_01[6].SendMessage("HideGrayBackground");
                }
                m_TalentList[6].m_loaded = false;
            }
            else
            {
                m_TalentList[6].m_loaded = true;
            }

            if (m_TalentList[4].m_level >= 5 || m_TalentList[5].m_level >= 5)
            {
                if (Classify_01[7] != null)
                {
                    Classify_01[7].SendMessage("HideGrayBackground");
                }
                m_TalentList[7].m_loaded = false;
            }
            else
            {
                m_TalentList[7].m_loaded = true;
            }

            if (m_TalentList[6].m_level >= 5 || m_TalentList[7].m_level >= 5)
            {
                if (Classify_01[8] != null)
                {
                    Classify_01[8].SendMessage("HideGrayBackground");
                }
                m_TalentList[8].m_loaded = false;
            }
            else
            {
                m_TalentList[8].m_loaded = true;
            }
        }

        //   ask if it is under teach
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            // While a tutorial step is active, only Strength (0) gets its title and controls; any
            // other talent keeps the panel as it was cleared above.
            return;
        }

        if (nSeleted >= 0 && m_TalentList[nSeleted] != null)
        {
            Tittle.Text = m_TalentList[nSeleted].m_name + string.Empty;
            Discrition.Text = m_TalentList[nSeleted].m_description + string.Empty;
            DiscritionUI.SetActiveRecursively(true);
        }
        else
        {
            DiscritionUI.SetActiveRecursively(false);
        }

        // GetValue is called on the equipped weapon before its m_Talent* bonus fields are read
        // below.
        m_WeaponList[nEquipedIndex].GetValue();
        if (nSeleted == 0)
        {
            // Talents allow upgrades while m_level < MaxLevel, one level further than magic
            // allows.
            if (m_TalentStrength.m_level < m_TalentStrength.MaxLevel)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               
                CostCoinsNumber.Text = string.Empty + m_TalentStrength.Require();
                // Current and next values include the weapon bonus. Strength level 3 with a weapon
                // that adds 2 shows Value(5) now and Value(6) next.
                CurrentValue.Text = m_TalentStrength.Value(m_TalentStrength.m_level + m_WeaponList[nEquipedIndex].m_TalentStrength) + string.Empty;
                NextValue.Text = m_TalentStrength.Value(m_TalentStrength.m_level + 1 + m_WeaponList[nEquipedIndex].m_TalentStrength) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);

               

                if (m_TalentStrength.m_level >= m_TalentStrength.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }

                CurrentAndNext.SetActiveRecursively(false);
            }
        }
        else if (nSeleted == 1)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentAgility.Require();
            if (m_TalentAgility.m_level < m_TalentAgility.MaxLevel)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
                

                CurrentValue.Text = m_TalentAgility.Value(m_TalentAgility.m_level + m_WeaponList[nEquipedIndex].m_TalentAgility) + string.Empty;
                NextValue.Text = m_TalentAgility.Value(m_TalentAgility.m_level + 1 + m_WeaponList[nEquipedIndex].m_TalentAgility) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);

                Debug.Log(":  m_TalentAgility.m_level  " + m_TalentAgility.m_level);

                if (m_TalentAgility.m_level >= m_TalentAgility.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }

                CurrentAndNext.SetActiveRecursively(false);
            }
        }
        else if (nSeleted == 2)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentPowerShot.Require();

            // Besides the cap, PowerShot and FatalBlow require Strength 5. When that fails below
            // the cap, the hint icon at nSeleted - 2 is shown.
            if (m_TalentPowerShot.m_level < m_TalentPowerShot.MaxLevel && m_TalentStrength.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               
                CurrentValue.Text = m_TalentPowerShot.Value(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot) + string.Empty;
                NextValue.Text = m_TalentPowerShot.Value(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot + 1) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentPowerShot.m_level >= m_TalentPowerShot.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 2].SetActiveRecursively(true);
                }
            }
        }
        else if (nSeleted == 3)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentFatalBlow.Require();
            if (m_TalentFatalBlow.m_level < m_TalentFatalBlow.MaxLevel && m_TalentStrength.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                

                CurrentValue.Text = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + m_WeaponList[nEquipedIndex].m_TalentFatalBlow) + "%";
                NextValue.Text = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + 1 + m_WeaponList[nEquipedIndex].m_TalentFatalBlow) + "%";
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentFatalBlow.m_level >= m_TalentFatalBlow.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 2].SetActiveRecursively(true);
                }
            }
        }

        else if (nSeleted == 4)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentPenetrateShot.Require();
            if (m_TalentPenetrateShot.m_level < m_TalentPenetrateShot.MaxLevel && m_TalentAgility.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               
                // PenetrateShot and StrikeShot values use the talent level alone, with no weapon
                // bonus.
                CurrentValue.Text = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level) + string.Empty;
                NextValue.Text = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level + 1) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentPenetrateShot.m_level >= m_TalentPenetrateShot.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 2].SetActiveRecursively(true);
                }
            }
        }
        else if (nSeleted == 5)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentStrikeShot.Require();
            if (m_TalentStrikeShot.m_level < m_TalentStrikeShot.MaxLevel && m_TalentAgility.m_level >= 5)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

              

                CurrentValue.Text = m_TalentStrikeShot.Value(m_TalentStrikeShot.m_level) + string.Empty;
                NextValue.Text = m_TalentStrikeShot.Value(m_TalentStrikeShot.m_level + 1) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentStrikeShot.m_level >= m_TalentStrikeShot.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 2].SetActiveRecursively(true);
                }
            }
        }
        else if (nSeleted == 8)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentExtraGold.Require();
            if ((m_TalentExtraEXP.m_level >= 5 || m_TalentMultiArrow.m_level >= 5) && m_TalentExtraGold.m_level < m_TalentExtraGold.MaxLevel)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               
                CurrentValue.Text = m_TalentExtraGold.Value(m_TalentExtraGold.m_level) + string.Empty;
                NextValue.Text = m_TalentExtraGold.Value(m_TalentExtraGold.m_level + 1) + string.Empty;
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentExtraGold.m_level >= m_TalentExtraGold.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    // Talents 6-8 use icon index nSeleted - 3, so ExtraGold (8) uses icon 5.
                    TalentPreIcons[nSeleted - 3].SetActiveRecursively(true);
                }
            }
        }

        else if (nSeleted == 7)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentExtraEXP.Require();
            if ((m_TalentPenetrateShot.m_level >= 5|| m_TalentStrikeShot.m_level >= 5) && m_TalentExtraEXP.m_level < m_TalentExtraEXP.MaxLevel)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               
                // ExtraEXP's Value is shown multiplied by 5 with a percent sign; a Value of 4
                // reads 20%.
                CurrentValue.Text = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level) * 5 + "%";
                NextValue.Text = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level + 1) * 5 + "%";
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);
                CurrentAndNext.SetActiveRecursively(false);

                if (m_TalentExtraEXP.m_level >= m_TalentExtraEXP.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 3].SetActiveRecursively(true);
                }
            }
        }
        else if (nSeleted == 6)
        {
            CostCoinsNumber.Text = string.Empty + m_TalentMultiArrow.Require();
            if ((m_TalentFatalBlow.m_level >= 5 || m_TalentPowerShot.m_level >= 5) && m_TalentMultiArrow.m_level < m_TalentMultiArrow.MaxLevel)
            {
                Btn_Upgrade.active = true;
                Btn_Upgrade.SetActiveRecursively(true);
                Group_Cost.SetActive(true);
               

                // MultiArrow is shown as arrow count x damage percent, both taken at talent level
                // plus weapon bonus; a count of 3 and damage of 60 read 3x60%.
                CurrentValue.Text = m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow) + "x" + m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow) + "%";
                NextValue.Text = m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + 1 + m_WeaponList[nEquipedIndex].m_TalentMultiArrow) + "x" + m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + 1 + m_WeaponList[nEquipedIndex].m_TalentMultiArrow) + "%";
            }
            else
            {
                Btn_Upgrade.active = false;
                Group_Cost.SetActive(false);

                if (m_TalentMultiArrow.m_level >= m_TalentMultiArrow.MaxLevel)
                {
                    MaxGroup.SetActiveRecursively(true);
                }
                else
                {
                    TalentPreIcons[nSeleted - 3].SetActiveRecursively(true);
                }
                CurrentAndNext.SetActiveRecursively(false);
            }
        }

        else
        {
            Btn_Upgrade.active = false;
            Group_Cost.SetActive(false);
            CurrentAndNext.SetActiveRecursively(false);
        }

        m_WeaponList[nEquipedIndex].GetValue();

      
        // Stats pushed into GameRunningData for play. Strength, Agility, FatalBlow, PowerShot and
        // MultiArrow include the weapon bonus levels, while PenetrateShot (stored as TalentHP),
        // ExtraEXP and ExtraGold use the talent level alone.
        GameRunningData.m_pIns.TalentHP = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level);
        GameRunningData.m_pIns.WeaponAP = m_TalentStrength.Value(m_TalentStrength.m_level + m_WeaponList[nEquipedIndex].m_TalentStrength);
        GameRunningData.m_pIns.WeaponRate = m_TalentAgility.RealValue(m_TalentAgility.m_level + m_WeaponList[nEquipedIndex].m_TalentAgility);
        GameRunningData.m_pIns.CriticalRate = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + m_WeaponList[nEquipedIndex].m_TalentFatalBlow);
        GameRunningData.m_pIns.JiTuiTime = m_TalentPowerShot.RealValue(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot);
        GameRunningData.m_pIns.MultiArrowNumber = m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.MultiArrowDamage = m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.extraEXP = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level);
        GameRunningData.m_pIns.extraGold = m_TalentExtraGold.Value(m_TalentExtraGold.m_level);
    }

    /// <summary>
    /// Refreshes the current tab and the shared state. It updates the currency totals, calls the
    /// tab's redraw (FreshUI_Tab01 for talents, FreshUI_Tab03 for magic) and the level badges on
    /// each cell, writes all talent and spell stats into GameRunningData, and finally updates the
    /// tips badges through CheckTips. The weapon tab has no branch here; its redraw comes from
    /// FreshUI_Weapon.
    /// </summary>
    void FreshState()
    {
        // While no entry is selected nothing is refreshed, not even the coin text; Start depends
        // on this while nSeleted is still -1.
        if (nSeleted < 0)
        {
            return;
        }

        MaxGroup.SetActiveRecursively(false);
        CoinsNumber.Text = "" + PlayerPrefs.GetInt("Coins");

        GemsNumber.Text = "" + PlayerPrefs.GetInt("Gems");
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");


        if (nTab == 0)
        {
            FreshUI_Tab01();
            m_WeaponList[nEquipedIndex].GetValue();

            // FreshLevel_A carries the talent's own level and FreshLevel_B the equipped weapon's
            // bonus for it. Only the five talents a weapon affects get a B value.
            Classify_01[0].SendMessage("FreshLevel_A", m_TalentStrength.m_level);
            Classify_01[0].SendMessage("FreshLevel_B", m_WeaponList[nEquipedIndex].m_TalentStrength);

            Classify_01[1].SendMessage("FreshLevel_A", m_TalentAgility.m_level);
            Classify_01[1].SendMessage("FreshLevel_B", m_WeaponList[nEquipedIndex].m_TalentAgility);

            Classify_01[2].SendMessage("FreshLevel_A", m_TalentPowerShot.m_level);
            Classify_01[2].SendMessage("FreshLevel_B", m_WeaponList[nEquipedIndex].m_TalentPowerShot);

            Classify_01[3].SendMessage("FreshLevel_A", m_TalentFatalBlow.m_level);
            Classify_01[3].SendMessage("FreshLevel_B", m_WeaponList[nEquipedIndex].m_TalentFatalBlow);

            Classify_01[6].SendMessage("FreshLevel_A", m_TalentMultiArrow.m_level);
            Classify_01[6].SendMessage("FreshLevel_B", m_WeaponList[nEquipedIndex].m_TalentMultiArrow);

            Classify_01[4].SendMessage("FreshLevel_A", m_TalentPenetrateShot.m_level);
            Classify_01[8].SendMessage("FreshLevel_A", m_TalentExtraGold.m_level);
            Classify_01[7].SendMessage("FreshLevel_A", m_TalentExtraEXP.m_level);
        }
        else if (nTab == 2)
        {
            FreshUI_Tab03();

            Classify_03[0].SendMessage("FreshLevel_A", m_Mana_01.m_level);

            Classify_03[1].SendMessage("FreshLevel_A", m_Fire_01.m_level);
            Classify_03[2].SendMessage("FreshLevel_A", m_Ice_01.m_level);
            Classify_03[3].SendMessage("FreshLevel_A", m_Thunder_01.m_level);

            Classify_03[4].SendMessage("FreshLevel_A", m_Fire_02.m_level);
            Classify_03[5].SendMessage("FreshLevel_A", m_Ice_02.m_level);
            Classify_03[6].SendMessage("FreshLevel_A", m_Thunder_02.m_level);

            Classify_03[7].SendMessage("FreshLevel_A", m_Fire_03.m_level);
            Classify_03[8].SendMessage("FreshLevel_A", m_Ice_03.m_level);
            Classify_03[9].SendMessage("FreshLevel_A", m_Thunder_03.m_level);
        }
        else if (nTab == 3)
        {
            // Tab 3 only hides the gem icon; it has no table redraw.
            GemsIcon.active = false;
        }




        // Stats are written whatever tab is visible, so a new equipped weapon or level reaches
        // GameRunningData from any tab.
        m_WeaponList[nEquipedIndex].GetValue();
        GameRunningData.m_pIns.WeaponAP = m_TalentStrength.Value(m_TalentStrength.m_level + m_WeaponList[nEquipedIndex].m_TalentStrength);
        GameRunningData.m_pIns.WeaponRate = m_TalentAgility.RealValue(m_TalentAgility.m_level + m_WeaponList[nEquipedIndex].m_TalentAgility);
        GameRunningData.m_pIns.CriticalRate = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + m_WeaponList[nEquipedIndex].m_TalentFatalBlow);
        GameRunningData.m_pIns.JiTuiTime = m_TalentPowerShot.RealValue(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot);
        GameRunningData.m_pIns.MultiArrowNumber =  m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.MultiArrowDamage = m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.extraEXP = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level);
        GameRunningData.m_pIns.extraGold = m_TalentExtraGold.Value(m_TalentExtraGold.m_level);

        GameRunningData.m_pIns.TalentHP = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level);

        GameRunningData.m_pIns.Mana = m_Mana_01.Value(m_Mana_01.m_level);

        GameRunningData.m_pIns.Fire_01 = m_Fire_01.Value(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01 = m_Ice_01.Value(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01 = m_Thunder_01.Value(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_01_DeltaTime = m_Fire_01.RealValue(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01_DeltaTime = m_Ice_01.RealValue(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01_DeltaTime = m_Thunder_01.RealValue(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_02 = m_Fire_02.Value(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02 = m_Ice_02.Value(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02 = m_Thunder_02.Value(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_02_DeltaTime = m_Fire_02.RealValue(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02_DeltaTime = m_Ice_02.RealValue(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02_DeltaTime = m_Thunder_02.RealValue(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_03 = m_Fire_03.Value(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03 = m_Ice_03.Value(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03 = m_Thunder_03.Value(m_Thunder_03.m_level);

        GameRunningData.m_pIns.Fire_03_DeltaTime = m_Fire_03.RealValue(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03_DeltaTime = m_Ice_03.RealValue(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03_DeltaTime = m_Thunder_03.RealValue(m_Thunder_03.m_level);

        // Tips are recounted last, after all levels and lock flags above are current.
        CheckTips();
    }

    /// <summary>
    /// Spends currency on one level of the selected talent (coins, tab 0) or spell (gems, tab 2).
    /// On success it deducts Require(), increments the level, plays the Buy sound and logs an
    /// analytics event. When funds are short it opens the confirm dialog and sets bConfirming. Max
    /// level and prerequisites are not tested here; the upgrade depends on Btn_Upgrade being hidden
    /// when they fail.
    /// </summary>
    void UpgradeButton()
    {
        if (bConfirming)
        {
            return;
        }
        
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }
        // bPurchaseSuccess only gates the analytics event; purchaseType and upgradeLevel form its
        // parameter.
        bool bPurchaseSuccess = false;
        string purchaseString;
        string purchaseType = string.Empty;
        int upgradeLevel=0;


        // Tabs other than 0 and 2 spend nothing and go straight to the refresh and save at the
        // end.
        if (nTab == 0)
        {

            // Step 1 of the talent tutorial is reported finished as soon as the button is pressed
            // on tab 0, before the coin check.
            if (GameRunningData.m_pIns.g_TeachStep_Talent == 1)
            {
                TutorialManager.SendMessage("FinishUpgradeTalent");
            }

            if (nSeleted == 0)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentStrength.Require())
                {
                    // MoneyEarned grows by the price, so it accumulates coins spent on upgrades
                    // and on weapons.
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentStrength.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentStrength.Require());
                    // Keeps the coin total in GameRunningData in step with the saved value.
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentStrength.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Strength";
                    upgradeLevel = m_TalentStrength.m_level;
                }
                else
                {
                    // Not enough coins: the dialog opens in its coin variant, and bConfirming
                    // blocks further input until Invoke_Yes or Invoke_No.
                    ConfrimUI.SetActiveRecursively(true);                    
                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;

                    bConfirming = true;
                }
            }
            else if (nSeleted == 1)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentAgility.Require())
                {
                    bPurchaseSuccess = true;
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentAgility.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentAgility.Require());
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentAgility.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Agility";
                    upgradeLevel = m_TalentAgility.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }
            else if (nSeleted == 2)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentPowerShot.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentPowerShot.Require());
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentPowerShot.Require());
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentPowerShot.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Bash";
                    upgradeLevel = m_TalentPowerShot.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;
                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }
            else if (nSeleted == 3)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentFatalBlow.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentFatalBlow.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentFatalBlow.Require());
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentFatalBlow.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Critical";
                    upgradeLevel = m_TalentFatalBlow.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }

            else if (nSeleted == 4)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentPenetrateShot.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentPenetrateShot.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentPenetrateShot.Require());
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentPenetrateShot.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Rampart";
                    upgradeLevel = m_TalentPenetrateShot.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }

            else if (nSeleted == 5)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentStrikeShot.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentStrikeShot.Require());
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentStrikeShot.Require());
                    GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                    m_TalentStrikeShot.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "StrikeShot";
                    upgradeLevel = m_TalentStrikeShot.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }

            else if (nSeleted == 8)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentExtraGold.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentExtraGold.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentExtraGold.Require());
                    m_TalentExtraGold.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "ExtraGold";
                    upgradeLevel = m_TalentExtraGold.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }
            else if (nSeleted == 7)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentExtraEXP.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentExtraEXP.Require());

                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentExtraEXP.Require());
                    m_TalentExtraEXP.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "ExtraEXP";
                    upgradeLevel = m_TalentExtraEXP.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }
            else if (nSeleted == 6)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_TalentMultiArrow.Require())
                {
                    PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_TalentMultiArrow.Require());
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_TalentMultiArrow.Require());
                    m_TalentMultiArrow.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "MultiArrow";
                    upgradeLevel = m_TalentMultiArrow.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;


                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }

            if (bPurchaseSuccess)
            {

                purchaseString = "UpgradeTalent";
                Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                // The single parameter joins the talent name, the new level and the saved stage
                // with underscores; Strength raised to level 4 on stage 7 gives Strength_4_7.
                flurryParams.Add("Talent_TalentLv_Stage", purchaseType + "_" + upgradeLevel.ToString() + "_" + PlayerPrefs.GetInt("Level").ToString());

                FlurryAndroid.logEvent(purchaseString, flurryParams);
            }
        }
        else if (nTab == 2)
        {
            if (nSeleted == 0)
            {
                // Magic upgrades are paid in gems, and a shortfall opens the dialog in its gem
                // variant.
                if (PlayerPrefs.GetInt("Gems") >= m_Mana_01.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Mana_01.Require());
                    m_Mana_01.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "ManaResearch";
                    upgradeLevel = m_Mana_01.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 1)
            {
                // Step 4 of the tutorial is reported finished when Fire_01 is pressed, before the
                // gem check.
                if (GameRunningData.m_pIns.g_TeachStep_Talent == 4)
                {
                    TutorialManager.SendMessage("FinishUpgradeMagic");
                }

                if (PlayerPrefs.GetInt("Gems") >= m_Fire_01.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Fire_01.Require());
                    m_Fire_01.m_level++;
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Fire_Lv.01";
                    upgradeLevel = m_Fire_01.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 2)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Ice_01.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Ice_01.Require());
                    m_Ice_01.m_level++;
                    // A negative stored tier means no Ice spell is equipped; buying Ice_01 then
                    // equips tier 0 and shows its marker.
                    if (PlayerPrefs.GetInt("CurrentMagicEquip_Ice") < 0)
                    {
                        PlayerPrefs.SetInt("CurrentMagicEquip_Ice", 0);
                        Classify_03[2].SendMessage("ShowE");
                    }
                    SoundController.m_pIns.PlaySoundByName("Buy");

                    bPurchaseSuccess = true;

                    purchaseType = "Ice_Lv.01";
                    upgradeLevel = m_Ice_01.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 3)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Thunder_01.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Thunder_01.Require());
                    m_Thunder_01.m_level++;
                    if (PlayerPrefs.GetInt("CurrentMagicEquip_Thunder") < 0)
                    {
                        PlayerPrefs.SetInt("CurrentMagicEquip_Thunder", 0);
                    }
                    Classify_03[3].SendMessage("ShowE");

                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Tornado_Lv.01";
                    upgradeLevel = m_Thunder_01.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 4)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Fire_02.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Fire_02.Require());
                    m_Fire_02.m_level++;
                    // Buying any level of a tier-2 or tier-3 spell also equips that tier for its
                    // element through Invoke_MagicEquip, which redraws the magic tab.
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Fire_Lv.02";
                    upgradeLevel = m_Fire_02.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 5)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Ice_02.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Ice_02.Require());
                    m_Ice_02.m_level++;
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Ice_Lv.02";
                    upgradeLevel = m_Ice_02.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 6)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Thunder_02.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Thunder_02.Require());
                    m_Thunder_02.m_level++;
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Tornado_Lv.02";
                    upgradeLevel = m_Thunder_02.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 7)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Fire_03.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Fire_03.Require());
                    m_Fire_03.m_level++;
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Fire_Lv.03";
                    upgradeLevel = m_Fire_03.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 8)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Ice_03.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Ice_03.Require());
                    m_Ice_03.m_level++;
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Ice_Lv.03";
                    upgradeLevel = m_Ice_03.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            else if (nSeleted == 9)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Thunder_03.Require())
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Thunder_03.Require());
                    m_Thunder_03.m_level++;
                    Invoke_MagicEquip();
                    SoundController.m_pIns.PlaySoundByName("Buy");


                    bPurchaseSuccess = true;

                    purchaseType = "Tornado_Lv.03";
                    upgradeLevel = m_Thunder_03.m_level;
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);

                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }

            if (bPurchaseSuccess)
            {
                purchaseString = "UpgradeSkill";
                Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                flurryParams.Add("Talent_TalentLv_Stage", purchaseType + "_" + upgradeLevel.ToString() + "_" + PlayerPrefs.GetInt("Level").ToString());

                FlurryAndroid.logEvent(purchaseString, flurryParams);
            }
        }  
        // Runs after successful and failed attempts and on any tab, so the display and the saved
        // talent data follow the in-memory levels.
        FreshState();
        // Talent and magic levels are persisted after every press; weapon levels are saved
        // separately by SaveWeapon.
        m_TalentData.SaveTalentData();
    }

    /// <summary>
    /// Dialog accepted: closes it, clears bConfirming and calls ShowShop, which may itself return
    /// early during a tutorial step or while loading.
    /// </summary>
    void Invoke_Yes()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ConfrimUI.SetActiveRecursively(false);
        bConfirming = false;
        ShowShop();
    }

    /// <summary>
    /// Dialog declined: closes it and clears bConfirming, with no other change.
    /// </summary>
    void Invoke_No()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ConfrimUI.SetActiveRecursively(false);
        bConfirming = false;
    }

    /// <summary>
    /// Each talent cell handler sets nSeleted to its talent's list index and redraws through
    /// ProcessLogic. Strength has no tutorial guard because ProcessLogic requires that exact entry
    /// at tutorial step 1.
    /// </summary>
    void Table_01_Strength()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 0;
      
        ProcessLogic();
    }

    void Table_01_Agility()
    {
        if (bConfirming)
        {
            return;
        }

        // During a talent tutorial step, a click made while the current selection is not Strength
        // goes to TeachTalentUI, which reopens the talent tab on Strength. The test reads the
        // previous selection, before nSeleted changes.
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 1;
        ProcessLogic();
    }

    void Table_01_PowerShot()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 2;
        ProcessLogic();
    }

    void Table_01_FatalBlow()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 3;
        ProcessLogic();
    }

    void Table_01_PenetrateShot()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 4;
        ProcessLogic();
    }

    void Table_01_StrikeShot()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 5;
        ProcessLogic();
    }

    void Table_01_ExtraGold()
    {
        if (bConfirming)
        {
            return;
        }
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        // Selection numbers follow the m_TalentList order: ExtraGold is 8, ExtraEXP 7 and
        // MultiArrow 6.
        nSeleted = 8;
        ProcessLogic();

    }

    void Table_01_ExtraEXP()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 7;
        ProcessLogic();
    }

    void Table_01_MultiArrow()
    {
        if (bConfirming)
        {
            return;
        }

        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 6;
        ProcessLogic();
    }

    /// <summary>
    /// Central redraw after any selection or tab change. It returns while the dialog is open or
    /// loading is active, and sends tutorial clicks back to the required entry. It then clears hint
    /// icons, prices and the max marker, redraws the current tab and moves the selection halo to
    /// the selected cell.
    /// </summary>
    void ProcessLogic()
    {
        if (bConfirming)
        {
            return;        
        }
        
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        // Tutorial redirects: step 1 keeps the talent tab on Strength (0), step 4 keeps the magic
        // tab on Fire_01 (1), and step 6 keeps the weapon tab on slot 1. Any other selection
        // reopens the required one.
        if (nTab == 0 && GameRunningData.m_pIns.g_TeachStep_Talent == 1 && nSeleted != 0)
        {
            TeachTalentUI();
            return;
        }

        if (nTab == 2 && GameRunningData.m_pIns.g_TeachStep_Talent == 4 && nSeleted != 1)
        {
            TeachMagicUI();
            return;
        }

        if (nTab == 1 && GameRunningData.m_pIns.g_TeachStep_Talent == 6 && nSeleted != 1)
        {
            TeachWeaponUI();
            return;
        }
        for (int i = 0; i < TalentPreIcons.Length; ++i)
        {
            TalentPreIcons[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < MagicPreIcons.Length; ++i)
        {
            MagicPreIcons[i].SetActiveRecursively(false);
        }

        // Prices and currency icons are cleared here, so a tab that does not set them shows none.
        WeaponGemsNumber.Text = string.Empty;
        WeaponCoinssNumber.Text = string.Empty;
        CoinsIcon.active = false;
        GemsIcon.active = false;
        MaxGroup.SetActiveRecursively(false);

        // With nothing selected, only the clearing above happens.
        if (nSeleted < 0)
        {
            return;
        }
        if (nTab == 0)
        {
            FreshUI_Tab01();
            // Using Classify_01[i] as a condition relies on UnityEngine.Object's bool conversion,
            // which is false for null and for destroyed objects. All halos are hidden before the
            // selected one is shown.
            for (int i = 0; i < Classify_01.Length; ++i)
            {
                if (Classify_01[i])
                {
                    Classify_01[i].SendMessage("HideHalo");
                }
            }
            if (nSeleted >= 0)
            {
                Classify_01[nSeleted].SendMessage("ShowHalo");
            }          
        }
        else if (nTab == 1)
        {
            FreshUI_Weapon();
              //  ask if it is under teach
            if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 1)
            {
                // During a tutorial step, the halo is moved only when slot 1 is selected.
                return;
            }
            for (int i = 0; i < Classify_02.Length; ++i)
            {
                if (Classify_02[i])
                {
                    Classify_02[i].SendMessage("HideHalo");
                }
                else
                {
                    Debug.Log(": Classify_02[i] is null   ");
                }

            }
            if (nSeleted >= 0)
            {
                Classify_02[nSeleted].SendMessage("ShowHalo");
            }
        }
        else if (nTab == 2)
        {

            FreshUI_Tab03();
            //  ask if it is under teach
            if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 1)
            {
                return;
            }
            for (int i = 0; i < Classify_03.Length; ++i)
            {
                if (Classify_03[i])
                {
                    Classify_03[i].SendMessage("HideHalo");
                }
                else
                {
                    Debug.Log(": Classify_02[i] is null   ");
                }

            }
            if (nSeleted >= 0)
            {
                Classify_03[nSeleted].SendMessage("ShowHalo");
            }
        }
    }

    /// <summary>
    /// Runs each frame. It does nothing during the tutorial or while loading; otherwise the back
    /// key is handled and the visible table can be dragged.
    /// </summary>
    void Update()
    {
        if (GameRunningData.m_pIns.g_IsTutorial)
        {
            return;
        }
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("q"))
        {
            // The back key is also ignored while any talent tutorial step (0 or higher) is active.
            // If this screen is the active UI state the controller is asked to switch to the
            // status screen; otherwise the talent screen is reopened.
            if (!GameRunningData.m_pIns.g_IsTutorial && GameRunningData.m_pIns.g_TeachStep_Talent < 0)
            {
                if (GameRunningData.m_pIns.m_State == UI_STATE.UI_TALENT)
                {
                    GameUIController.SendMessage("Talent2Status");
                }
                else if (!GameRunningData.m_pIns.gLoading)
                {
                    ShowTalent();
                }
            }
            
        }
        MoveTable();
    }

    /// <summary>
    /// True while a press or touch inside the drag area is being tracked. The first frame only
    /// records the start point; later frames move the table.
    /// </summary>
    private bool bMoving = false;
    /// <summary>
    /// Scrolls the current tab's table horizontally, using the mouse in the editor or the first
    /// touch on devices. Each frame it converts the pointer position through m_Camera and turns the
    /// change in x since the previous frame into a movement scaled by deltaTime and TabMoveSpeed.
    /// It clamps the table's x to Table_MinX..Table_MaxX and stores the new sample.
    /// </summary>
    void MoveTable()
    {
		if(!TalentUI.activeSelf){ return; }
        if (bConfirming)
        {
            return;       
        }
        // Tabs above 2 cannot be dragged.
        if (nTab > 2)
        {
            return;
        }
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }
        if (!MovementTable.active)
        {
            return;
        }

        if (Application.isEditor)
        {
            if (Input.GetMouseButton(0))
            {
                touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // Pointers outside the band from 25% to 81% of screen height and 15% to 89% of
                // screen width are ignored; on a 1280x720 screen that band is x 192-1139 and y
                // 180-583. Leaving the band skips the frame without clearing bMoving.
                if (touchPos.y < Screen.height * 0.25f || touchPos.y > Screen.height * 0.81f || touchPos.x < Screen.width * 0.15f || touchPos.x > Screen.width * 0.89f)
                {
                    return;
                }
                if (!bMoving)
                {
                    bMoving = true;
                    // The first frame of a drag stores the converted position without moving the
                    // table.
                    OrigPosition = m_Camera.WorldToScreenPoint(touchPos);
                }
                else
                {
                    fOffset = OrigPosition.x - m_Camera.WorldToScreenPoint(touchPos).x;
                    // The offset is scaled by -deltaTime, so the table follows the pointer. A
                    // converted x difference of -10 (pointer moved right), deltaTime 0.02 and
                    // TabMoveSpeed 5 give an offset of +1.
                    fOffset = fOffset * -Time.deltaTime * TabMoveSpeed;
                    float tempX = fOffset + MovementTable.transform.position.x;

                    // The clamp keeps the table within the limits TalentData gives for this tab.
                    if (tempX > Table_MaxX)
                    {
                        tempX = Table_MaxX;
                    }

                    if (tempX < Table_MinX)
                    {
                        tempX = Table_MinX;
                    }
                    MovementTable.transform.position = new Vector3(tempX, MovementTable.transform.position.y, MovementTable.transform.position.z);
                    // The new sample becomes the reference, so each frame moves by the step since
                    // the previous frame, not since the press.
                    OrigPosition = m_Camera.WorldToScreenPoint(touchPos);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // GetMouseButtonUp is true only on the frame of release, and that frame ends the
                // drag.
                if (bMoving)
                {
                    bMoving = false;
                }
            }
        }
        else
        {
            // Only the first touch is used; the drag ends on the first frame with no touches.
            if (Input.touches.Length > 0)
            {
                touchPos = Input.touches[0].position;
                if (touchPos.y < Screen.height * 0.25f || touchPos.y > Screen.height * 0.81f || touchPos.x < Screen.width * 0.15f || touchPos.x > Screen.width * 0.89f)
                {
                    return;
                }
                if (!bMoving)
                {
                    bMoving = true;
                    OrigPosition = m_Camera.WorldToScreenPoint(touchPos);
                }
                else
                {
                    fOffset = OrigPosition.x - m_Camera.WorldToScreenPoint(touchPos).x;
                    fOffset = fOffset * -Time.deltaTime * TabMoveSpeed;
                    float tempX = fOffset + MovementTable.transform.position.x;

                    if (tempX > Table_MaxX)
                    {
                        tempX = Table_MaxX;
                    }

                    if (tempX < Table_MinX)
                    {
                        tempX = Table_MinX;
                    }
                    MovementTable.transform.position = new Vector3(tempX, MovementTable.transform.position.y, MovementTable.transform.position.z);
                    OrigPosition = m_Camera.WorldToScreenPoint(touchPos);
                }
            }

            else if (Input.touches.Length == 0)
            {
                if (bMoving)
                {
                    bMoving = false;
                }
            }
        }
        
    }

    /// <summary>
    /// Drag state for MoveTable: the last pointer sample, the converted previous point, the
    /// per-frame offset, and the current tab's x limits set by ShowTable.
    /// </summary>
    private Vector2 touchPos;
    private Vector2 OrigPosition;
    private float fOffset;
    private float Table_MinX;
    private float Table_MaxX;

    /// <summary>
    /// Reloads saved talent data, opens the talent tab on Strength and resets the header. InitUI
    /// runs after ShowTab_01, so its reset of the dialog and tab buttons comes last.
    /// </summary>
    void InitTalent()
    {
        TalentData.GetSingleton().GetTalentData();
        ShowTab_01();
        InitUI();
    }

    /// <summary>
    /// Makes the talent screen the active UI state, shows it, tells the shop to hide, rebuilds it
    /// through InitTalent and plays music index 1. Ignored while loading.
    /// </summary>
    void ShowTalent()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }


        // m_State is read by the back key handling in Update and by the daily bonus check.
        GameRunningData.m_pIns.m_State = UI_STATE.UI_TALENT;
        TalentUI.SetActiveRecursively(true);
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ShopManager.SendMessage("HideShop");

        InitTalent();

        MusicController.m_pIns.PlayMusicByIndex(1, true);
    }


    /// <summary>
    /// Switches to the weapon shop: the shop manager shows it, this screen hides and music index 4
    /// plays. Unlike ShowShop, it leaves m_State as it is.
    /// </summary>
    void OpenWeaponShop()
    {
        ShopManager.SendMessage("ShowWeaponShop");
        TalentUI.SetActiveRecursively(false);

        MusicController.m_pIns.PlayMusicByIndex(4, true);
    }

    /// <summary>
    /// Opens the general shop. It is blocked during talent tutorial steps 0 and above except step
    /// 2, and while loading. At step 2 the tutorial manager is told that the shop has started.
    /// </summary>
    void ShowShop()
    {
        if (GameRunningData.m_pIns.g_TeachStep_Talent >= 0 && GameRunningData.m_pIns.g_TeachStep_Talent != 2)
        {
            return;
        }
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        GameRunningData.m_pIns.m_State = UI_STATE.UI_SHOP;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ShopManager.SendMessage("ShowShop");
        TalentUI.SetActiveRecursively(false);

        MusicController.m_pIns.PlayMusicByIndex(4, true);
        if (GameRunningData.m_pIns.g_TeachStep_Talent == 2)
        {
            TutorialManager.SendMessage("StartShop");
        }
    }

    /// <summary>
    /// Resets the tab contents before another tab is shown. It hides all panels, the max marker,
    /// the magic equip button, the description and the hint icons, and selects entry 0. The weapon
    /// equip button stays as it is when the weapon tab is current.
    /// </summary>
    void CloseAllTable()
    {
        MaxGroup.SetActiveRecursively(false);
        MagicEquip.active = false;
        for (int i = 0; i < Classify.Length; ++i)
        {
            Classify[i].SetActiveRecursively(false);
        }
        nSeleted = 0;

        DiscritionUI.SetActiveRecursively(false);
        if (nTab != 1)
        {
            EquipGroup.SetActiveRecursively(false);
        }
        for (int i = 0; i < TalentPreIcons.Length; ++i)
        {
            TalentPreIcons[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < MagicPreIcons.Length; ++i)
        {
            MagicPreIcons[i].SetActiveRecursively(false);
        }
    }

    void ShowTab_01()
    {
        // During a talent tutorial only steps 1 and 2 may open this tab; at step 0 or below it
        // always opens.
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && GameRunningData.m_pIns.g_TeachStep_Talent != 1 && GameRunningData.m_pIns.g_TeachStep_Talent != 2)
        {
            return;
        }
        // nTab is set before CloseAllTable and ShowTable because both read it.
        nTab = 0;
        CloseAllTable();
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ShowTable();
        WeaponBuyGroup.SetActiveRecursively(false);
        WeaponGemsNumber.Text = string.Empty;
    }

    /// <summary>
    /// Opens the weapon tab, which is allowed with no tutorial step or at steps 5 and 6. It selects
    /// slot 0 and then the equipped slot, refreshes weapon unlocks from the player level, marks the
    /// special weapons and redraws.
    /// </summary>
    void ShowTab_02()
    {
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && GameRunningData.m_pIns.g_TeachStep_Talent != 5 && GameRunningData.m_pIns.g_TeachStep_Talent != 6)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nTab = 1;
        WeaponBuyGroup.SetActiveRecursively(false);
        CloseAllTable();
        ShowTable();
        // Slot 0 is selected first so that a stored index outside 0-22 still leaves a valid
        // selection; the chain below then selects the equipped slot.
        Invoke_Weapon_00();

        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");
        if (nEquipedIndex == 0)
        {
            Invoke_Weapon_00();
        }
        else if (nEquipedIndex == 1)
        {
            Invoke_Weapon_01();
        }
        else if (nEquipedIndex == 2)
        {
            Invoke_Weapon_02();
        }
        else if (nEquipedIndex == 3)
        {
            Invoke_Weapon_03();
        }
        else if (nEquipedIndex == 4)
        {
            Invoke_Weapon_04();
        }
        else if (nEquipedIndex == 5)
        {
            Invoke_Weapon_05();
        }
        else if (nEquipedIndex == 6)
        {
            Invoke_Weapon_06();
        }
        else if (nEquipedIndex == 7)
        {
            Invoke_Weapon_07();
        }
        else if (nEquipedIndex == 8)
        {
            Invoke_Weapon_08();
        }
        else if (nEquipedIndex == 9)
        {
            Invoke_Weapon_09();
        }
        else if (nEquipedIndex == 10)
        {
            Invoke_Weapon_10();
        }
        else if (nEquipedIndex == 11)
        {
            Invoke_Weapon_11();
        }
        else if (nEquipedIndex == 12)
        {
            Invoke_Weapon_12();
        }
        else if (nEquipedIndex == 13)
        {
            Invoke_Weapon_13();
        }
        else if (nEquipedIndex == 14)
        {
            Invoke_Weapon_14();
        }
        else if (nEquipedIndex == 15)
        {
            Invoke_Weapon_15();
        }
        else if (nEquipedIndex == 16)
        {
            Invoke_Weapon_16();
        }
        else if (nEquipedIndex == 17)
        {
            Invoke_Weapon_17();
        }
        else if (nEquipedIndex == 18)
        {
            Invoke_Weapon_18();
        }
        else if (nEquipedIndex == 19)
        {
            Invoke_Weapon_97();
        }
        else if (nEquipedIndex == 20)
        {
            Invoke_Weapon_98();
        }
        else if (nEquipedIndex == 21)
        {
            Invoke_Weapon_99();
        }
        else if (nEquipedIndex == 22)
        {
            Invoke_Weapon_100();
        }
        // FreshWeaponLevel runs after the selection, so the lock state is current before the final
        // FreshUI_Weapon redraw.
        FreshWeaponLevel();

        if (Classify_02[19] != null)
        {
            if (m_Weapon_97.m_level > 0)
            {
                Classify_02[19].SendMessage("HideGrayBackground");
            }
            else
            {
                // An unowned special weapon shows a lock icon when the tab opens, and
                // FreshUI_Weapon then also sets its gray background.
                Classify_02[19].SendMessage("ShowLock");
            }
        }

        if (Classify_02[20] != null)
        {
            if (m_Weapon_98.m_level > 0)
            {
                Classify_02[20].SendMessage("HideGrayBackground");
            }
            else
            {
                Classify_02[20].SendMessage("ShowLock");
            }
        }

        if (Classify_02[21] != null)
        {
            if (m_Weapon_99.m_level > 0)
            {
                Classify_02[21].SendMessage("HideGrayBackground");
            }
            else
            {
                Classify_02[21].SendMessage("ShowLock");
            }
        }

        if (Classify_02[22] != null)
        {
            if (m_Weapon_100.m_level > 0)
            {
                Classify_02[22].SendMessage("HideGrayBackground");
            }
            else
            {
                Classify_02[22].SendMessage("ShowLock");
            }
        }
        
        FreshUI_Weapon();
    }

    void ShowTab_03()
    {
        // The magic tab opens with no tutorial step or at steps 3 and 4.
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && GameRunningData.m_pIns.g_TeachStep_Talent != 3  && GameRunningData.m_pIns.g_TeachStep_Talent != 4)
        {
            return;
        }

        WeaponBuyGroup.SetActiveRecursively(false);
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nTab = 2;
        CloseAllTable();
        ShowTable();
    }

    /// <summary>
    /// Tab 3 opens without tutorial or dialog checks, through the same ShowTable path as the other
    /// tabs.
    /// </summary>
    void ShowTab_04()
    {
        nTab = 3;
        CloseAllTable();
        ShowTable();
    }

    void ShowTab_05()
    {
        // Opening tab 4 again while it is showing, or while the dialog is open, does nothing.
        if (bConfirming || nTab == 4)
        {
            return;
        }

        nTab = 4;
        CloseAllTable();
        ShowTable();
    }

    /// <summary>
    /// Shows tab 5 and also sets the saved coin total to 0.
    /// </summary>
    void ShowTab_06()
    {
        nTab = 5;
        CloseAllTable();
        ShowTable();

        PlayerPrefs.SetInt("Coins", 0);
    }

    /// <summary>
    /// Sets the time scale back to 1, plays each exit animation, stores MainMenu as the next scene
    /// and loads the Loading scene.
    /// </summary>
    void BackToMenu()
    {
        Time.timeScale = 1;
        for (int i = 0; i < TalentAnimation.Length; ++i)
        {
            TalentAnimation[i].animation.Play();
        }
        GameRunningData.m_pIns.NextScene = "MainMenu";
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Activates the current tab's panel and makes it the drag target with the tab's x limits from
    /// TalentData. It places the panel at its maximum x, then redraws through ProcessLogic and
    /// FreshState. Both TalentData arrays need an entry for every tab number used.
    /// </summary>
    void ShowTable()
    {      
        Classify[nTab].SetActiveRecursively(true);

        MovementTable = Classify[nTab];
        Table_MinX = TalentData.Table_MinX[nTab];
        Table_MaxX = TalentData.Table_MaxX[nTab];

        // Placing the panel at Table_MaxX resets its scroll position each time the tab opens.
        Classify[nTab].transform.position = new Vector3(TalentData.Table_MaxX[nTab], Classify[nTab].transform.position.y, Classify[nTab].transform.position.z);
        ProcessLogic();
        // Hides the upgrade controls for every tab except talents. For the magic tab, the
        // FreshState call below redraws through FreshUI_Tab03 and shows them again when the cell
        // can be upgraded.
        if (nTab > 0)
        {
            Btn_Upgrade.active = false;
            Btn_Upgrade.SetActiveRecursively(false);
            Group_Cost.SetActive(false);
            DiscritionUI.SetActiveRecursively(false);
        }
        // Both lists are fetched again from TalentData before FreshState reads them.
        m_TalentList = m_TalentData.GetTalentList();
        m_WeaponList = m_TalentData.GetWeaponList();
        FreshState();
    }

    /// <summary>
    /// Resets talents and weapons, sets coins to 150, gems to 2 and the stage to 1, turns the
    /// Tutorial flag on and sets the tutorial step to -1. It then asks the UI controller to load
    /// the main menu.
    /// </summary>
    void DeleteAllData()
    {
        ResetTalent();
        PlayerPrefs.SetInt("Coins", 150);
        PlayerPrefs.SetInt("Gems", 2);
        FreshState();
        StageInit();
        PlayerPrefs.SetInt("Tutorial", 1);
        GameRunningData.m_pIns.g_TeachStep = -1;
        PlayerPrefs.SetInt("Level", 1);

        GameUIController.SendMessage("Load2MainMenu");
    }

    /// <summary>
    /// Performs the same tutorial and stage reset as DeleteAllData but keeps talents and currency.
    /// </summary>
    void ReTeach()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        GameRunningData.m_pIns.g_TeachStep = -1;
        PlayerPrefs.SetInt("Level", 1);

        GameUIController.SendMessage("Load2MainMenu");
    }

    /// <summary>
    /// Resets talent and weapon data in TalentData, fetches both lists again and writes the stats
    /// to GameRunningData. m_TalentData is assigned in Start, so before Start this does nothing.
    /// </summary>
    void ResetTalent()
    {
        if (m_TalentData == null)
        {
            return;
        }
        m_TalentData.ResetTalentData();
        m_TalentData.ResetWeaponData();
        m_TalentList = m_TalentData.GetTalentList();
        m_WeaponList = m_TalentData.GetWeaponList();
        ApplyTalentData();
    }

    /// <summary>
    /// Sets coins to 150 and gems to 2, then refreshes the display.
    /// </summary>
    void ResetGold()
    {
        PlayerPrefs.SetInt("Coins", 150);
        PlayerPrefs.SetInt("Gems", 2);
        FreshState();
    }

    void test()
    {
        Debug.Log("test:    ");
    }

    //  weapon
    void Invoke_Weapon_00()
    {
        // Each weapon slot handler sets nSeleted to its slot (0-18 here, 19-22 for the special
        // weapons further down) and redraws through ProcessLogic; all of them are ignored while
        // the dialog is open.
        if (bConfirming)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 0;
        ProcessLogic();
    }

    void Invoke_Weapon_01()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 1;
        ProcessLogic();
    }

    void Invoke_Weapon_02()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 2;
        ProcessLogic();
    }
    void Invoke_Weapon_03()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 3;
        ProcessLogic();
    }
    void Invoke_Weapon_04()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 4;
        ProcessLogic();
    }
    void Invoke_Weapon_05()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 5;
        ProcessLogic();
    }
    void Invoke_Weapon_06()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 6;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }
    void Invoke_Weapon_07()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 7;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }
    void Invoke_Weapon_08()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 8;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_09()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 9;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_10()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 10;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_11()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 11;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_12()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 12;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_13()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 13;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_14()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 14;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_15()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 15;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_16()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 16;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_17()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 17;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_18()
    {
        if (bConfirming)
        {
            return;
        }
        nSeleted = 18;
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        ProcessLogic();
    }

    void Invoke_Weapon_97()
    {
        // In the four special-weapon handlers the click sound plays before the dialog check, so it
        // is heard even when the click is then ignored.
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        if (bConfirming)
        {
            return;
        }
        nSeleted = 19;
        ProcessLogic();
    }

    void Invoke_Weapon_98()
    {
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        if (bConfirming)
        {
            return;
        }
        nSeleted = 20;
        ProcessLogic();
    }

    void Invoke_Weapon_99()
    {
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        if (bConfirming)
        {
            return;
        }
        nSeleted = 21;
        ProcessLogic();
    }

    void Invoke_Weapon_100()
    {
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        if (bConfirming)
        {
            return;
        }
        nSeleted = 22;
        ProcessLogic();
    }

    /// <summary>
    /// Equips the selected weapon. It stores the slot in PlayerPrefs CurrentEquip, moves the
    /// equipped marker, recomputes the weapon-dependent stats in GameRunningData, reports tutorial
    /// step 6 and recounts tips. Ignored while loading. nSeleted must be a valid slot because it
    /// indexes both Classify_02 and m_WeaponList.
    /// </summary>
    void Invoke_Equip()
    {
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("Equip");
        EquipGroup.SetActiveRecursively(false);
        // No ownership test is made here; FreshUI_Weapon shows the equip button only for owned
        // slots.
        PlayerPrefs.SetInt("CurrentEquip", nSeleted);

        // Read back from PlayerPrefs, so the stats below use the stored index.
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");

        for (int i = 0; i < Classify_02.Length; ++i)
        {
            if (Classify_02[i])
            {
                Classify_02[i].SendMessage("HideE");
            }
            else
            {
                Debug.Log(": Classify_02[i] is null   ");
            }
            
        }
        if (nSeleted >= 0)
        {
            Classify_02[nSeleted].SendMessage("ShowE");
        }



        GameRunningData.m_pIns.TalentHP = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level);

        m_WeaponList[nEquipedIndex].GetValue();
        GameRunningData.m_pIns.WeaponAP = m_TalentStrength.Value(m_TalentStrength.m_level + m_WeaponList[nEquipedIndex].m_TalentStrength);
        GameRunningData.m_pIns.WeaponRate = m_TalentAgility.RealValue(m_TalentAgility.m_level + m_WeaponList[nEquipedIndex].m_TalentAgility);
        GameRunningData.m_pIns.CriticalRate = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + m_WeaponList[nEquipedIndex].m_TalentFatalBlow);
        GameRunningData.m_pIns.JiTuiTime = m_TalentPowerShot.RealValue(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot);
        GameRunningData.m_pIns.MultiArrowNumber =m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.MultiArrowDamage = m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.extraEXP = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level);
        GameRunningData.m_pIns.extraGold = m_TalentExtraGold.Value(m_TalentExtraGold.m_level);

        // Equipping during tutorial step 6 completes the weapon tutorial.
        if (GameRunningData.m_pIns.g_TeachStep_Talent == 6)
        {
            TutorialManager.SendMessage("FinishWeapon");


            Debug.Log(": FinishWeapon " + GameRunningData.m_pIns.g_TeachStep_Talent);
        }

        Debug.Log(":" +
            " GameRunningData.m_pIns.g_TeachStep_Talent   " + GameRunningData.m_pIns.g_TeachStep_Talent);

        CheckTips();
    }

    /// <summary>
    /// Adds 10000 gems and 1000000 coins to the saved totals and refreshes.
    /// </summary>
    void GetGem()
    {
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 10000);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1000000);
        FreshState();
    }

    /// <summary>
    /// Sets the saved levels of the four special weapons to 0 and equips slot 0, so none of them
    /// stays equipped at level 0.
    /// </summary>
    void ResetGemWeapon()
    {
        PlayerPrefs.SetInt("Weapon_97_Level", 0);
        PlayerPrefs.SetInt("Weapon_98_Level", 0);
        PlayerPrefs.SetInt("Weapon_99_Level", 0);
        PlayerPrefs.SetInt("Weapon_100_Level", 0);
        
        PlayerPrefs.SetInt("CurrentEquip", 0);
    }

    /// <summary>
    /// Raises the saved stage by one, caps it at MAX_STAGE - 1 and shows it.
    /// </summary>
    void StageAdd()
    {
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        if (PlayerPrefs.GetInt("Level") > GameRunningData.m_pIns.MAX_STAGE - 1)
        {
            PlayerPrefs.SetInt("Level", GameRunningData.m_pIns.MAX_STAGE - 1);
        }
        LevelNumber.Text = PlayerPrefs.GetInt("Level") + string.Empty;
    }

    /// <summary>
    /// Lowers the saved stage by one, with a floor of 1.
    /// </summary>
    void StageReduce()
    {
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") - 1);
        if (PlayerPrefs.GetInt("Level") <= 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        LevelNumber.Text = PlayerPrefs.GetInt("Level") + string.Empty;
    }

    /// <summary>
    /// Sets the saved stage back to 1 and shows it.
    /// </summary>
    void StageInit()
    {
        PlayerPrefs.SetInt("Level", 1);
        LevelNumber.Text = PlayerPrefs.GetInt("Level") + string.Empty;
    }

    /// <summary>
    /// Raises the saved player level by one with no cap; LevelReduce lowers it with a floor of 1.
    /// </summary>
    void LevelAdd()
    {
        PlayerPrefs.SetInt("PlayerLevel", PlayerPrefs.GetInt("PlayerLevel") + 1);
    }

    void LevelReduce()
    {
        PlayerPrefs.SetInt("PlayerLevel", PlayerPrefs.GetInt("PlayerLevel") - 1);
        if (PlayerPrefs.GetInt("PlayerLevel") < 1)
        {
            PlayerPrefs.SetInt("PlayerLevel", 1);
        }
    }

    /// <summary>
    /// Sets GameRunningData.isSkillCD_On to true; CD_off sets it to false.
    /// </summary>
    void CD_on()
    {
        GameRunningData.m_pIns.isSkillCD_On = true;
    }

    void CD_off()
    {
        GameRunningData.m_pIns.isSkillCD_On = false;
    }

    void ResetWeapon()
    {
    }

    /// <summary>
    /// Buys one of the special weapons in slots 19-22. It writes level 1 to the weapon's
    /// PlayerPrefs key and deducts its price (coins for slot 20, gems for the others), then equips
    /// the weapon and redraws. Invoke_BuyWeapon checks the balance before calling; this method does
    /// not.
    /// </summary>
    void PurchaseWeapon()
    {
        if (nSeleted == 19)
        {
            PlayerPrefs.SetInt("Weapon_97_Level", 1);           
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Weapon_97.m_GemsRequires);

            // Invoke_Equip reads nSeleted, which still holds the slot just bought.
            Invoke_Equip();
            FreshUIAfterEquip();
        }
        else if (nSeleted == 20)
        {
            PlayerPrefs.SetInt("Weapon_98_Level", 1);            
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_Weapon_98.m_CoinsRequires);

            Invoke_Equip();
            FreshUIAfterEquip();
        }
        else if (nSeleted == 21)
        {
            PlayerPrefs.SetInt("Weapon_99_Level", 1);            
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Weapon_99.m_GemsRequires);

            Invoke_Equip();
            FreshUIAfterEquip();
        }
        else if (nSeleted == 22)
        {
            PlayerPrefs.SetInt("Weapon_100_Level", 1);            
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_Weapon_100.m_GemsRequires);

            Invoke_Equip();
            FreshUIAfterEquip();
        }
    }

    /// <summary>
    /// Weapon tab redraw followed by FreshState, so the tab is current before tips and stats are
    /// recomputed.
    /// </summary>
    void FreshUIAfterEquip()    
    {
        FreshUI_Weapon();
        FreshState();
    }

    /// <summary>
    /// Buy button on the weapon tab. Slots 19-22 go through PurchaseWeapon after a balance check.
    /// Other slots are charged their gem price and then their coin price, each only when above 0;
    /// on success the weapon gets level 1, weapon levels are saved and the tab redraws. A shortfall
    /// opens the dialog in the matching variant.
    /// </summary>
    void Invoke_BuyWeapon()
    {
        if (bConfirming)
        {
            return;
        }
        if (GameRunningData.m_pIns.gLoading)
        {
            return;
        }
        if (nSeleted == 19 || nSeleted == 20 || nSeleted == 21 || nSeleted == 22)
        {
            if (nSeleted == 19)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Weapon_97.m_GemsRequires)
                {
                    PurchaseWeapon();
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }
            if (nSeleted == 20)
            {
                if (PlayerPrefs.GetInt("Coins") >= m_Weapon_98.m_CoinsRequires)
                {
                    PurchaseWeapon();
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;
                    Confirm_Coins.active = true;
                    Confirm_Meat.active = false;
                }
            }
            if (nSeleted == 21)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Weapon_99.m_GemsRequires)
                {
                    PurchaseWeapon();
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }
            if (nSeleted == 22)
            {
                if (PlayerPrefs.GetInt("Gems") >= m_Weapon_100.m_GemsRequires)
                {
                    PurchaseWeapon();
                }
                else
                {
                    ConfrimUI.SetActiveRecursively(true);
                    bConfirming = true;

                    Confirm_Coins.active = false;
                    Confirm_Meat.active = true;
                }
            }
            // Returning here keeps the special slots out of the generic price handling below.
            return;
        }

        bool bPurchaseSuccess = false;
        // Gem and coin prices are handled one after the other, and a price of 0 skips that
        // currency.
        if (m_WeaponList[nSeleted].m_GemsRequires > 0)
        {
            if (PlayerPrefs.GetInt("Gems") >= m_WeaponList[nSeleted].m_GemsRequires)
            {
                bPurchaseSuccess = true;

                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") - m_WeaponList[nSeleted].m_GemsRequires);
                // Owning a weapon means level 1; SaveWeapon then persists all weapon levels.
                m_WeaponList[nSeleted].m_level = 1;
                
                SaveWeapon();
                FreshUI_Weapon();
                SoundController.m_pIns.PlaySoundByName("Buy");
            }
            else
            {
                ConfrimUI.SetActiveRecursively(true);
                bConfirming = true;

                Confirm_Coins.active = false;
                Confirm_Meat.active = true;
            }
        }
        if (m_WeaponList[nSeleted].m_CoinsRequires > 0)
        {
            if (PlayerPrefs.GetInt("Coins") >= m_WeaponList[nSeleted].m_CoinsRequires)
            {
                bPurchaseSuccess = true;
                PlayerPrefs.SetInt("MoneyEarned", PlayerPrefs.GetInt("MoneyEarned") + m_WeaponList[nSeleted].m_CoinsRequires);

                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - m_WeaponList[nSeleted].m_CoinsRequires);
                GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
                m_WeaponList[nSeleted].m_level = 1;
                SaveWeapon();
                FreshUI_Weapon();

                SoundController.m_pIns.PlaySoundByName("Buy");
            }
            else
            {
                ConfrimUI.SetActiveRecursively(true);
                bConfirming = true;

                Confirm_Coins.active = true;
                Confirm_Meat.active = false;
            }
        }

        if (bPurchaseSuccess)
        {
            Dictionary<string, string> flurryParams = new Dictionary<string, string>();
            // The parameter joins the slot index and the saved stage; slot 5 on stage 12 gives
            // 5_12.
            flurryParams.Add("BuyWeapon_InStage", nSeleted.ToString() + "_" + PlayerPrefs.GetInt("Level").ToString());

            FlurryManager.m_pIns.LogEventWithParameters("PurchaseWeapon", flurryParams);
        }
        // The currency texts are refreshed directly, so level badges and tips are not recomputed
        // here.
        CoinsNumber.Text = string.Empty + PlayerPrefs.GetInt("Coins");
        GemsNumber.Text = string.Empty + PlayerPrefs.GetInt("Gems");
    }

    /// <summary>
    /// Magic cell handlers use the cell index as the selection number: Mana is 0, Fire is 1, 4 and
    /// 7, Ice is 2, 5 and 8, and Thunder is 3, 6 and 9 for tiers 1, 2 and 3.
    /// </summary>
    void Table_03_Mana()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 0;
        ProcessLogic();
    }

    void Table_03_Fire_01()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 1;
        ProcessLogic();
    }

    void Table_03_Fire_02()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 4;
        ProcessLogic();
    }

    void Table_03_Fire_03()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 7;
        ProcessLogic();
    }

    void Table_03_Ice_01()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 2;
        ProcessLogic();
    }

    void Table_03_Ice_02()
    {
        Debug.Log(": Table_03_Ice_02   ");

        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 5;
        ProcessLogic();
    }

    void Table_03_Ice_03()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 8;
        ProcessLogic();
    }

    void Table_03_Thunder_01()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 3;
        ProcessLogic();
    }

    void Table_03_Thunder_02()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 6;
        ProcessLogic();
    }

    void Table_03_Thunder_03()
    {
        if (bConfirming)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button_Menu");
        nSeleted = 9;
        ProcessLogic();
    }

    /// <summary>
    /// Writes every talent, weapon-bonus and spell stat from the current levels into
    /// GameRunningData without touching the UI. ResetTalent calls it after the lists are fetched
    /// again. It reads the typed references cast in Start.
    /// </summary>
    void ApplyTalentData()
    {
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");
        m_WeaponList[nEquipedIndex].GetValue();
        m_WeaponList[nEquipedIndex].GetValue();
        GameRunningData.m_pIns.WeaponAP = m_TalentStrength.Value(m_TalentStrength.m_level + m_WeaponList[nEquipedIndex].m_TalentStrength);
        GameRunningData.m_pIns.WeaponRate = m_TalentAgility.RealValue(m_TalentAgility.m_level + m_WeaponList[nEquipedIndex].m_TalentAgility);
        GameRunningData.m_pIns.CriticalRate = m_TalentFatalBlow.Value(m_TalentFatalBlow.m_level + m_WeaponList[nEquipedIndex].m_TalentFatalBlow);
        GameRunningData.m_pIns.JiTuiTime = m_TalentPowerShot.RealValue(m_TalentPowerShot.m_level + m_WeaponList[nEquipedIndex].m_TalentPowerShot);
        GameRunningData.m_pIns.MultiArrowNumber =m_TalentMultiArrow.GetArrowNumber(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.MultiArrowDamage = m_TalentMultiArrow.GetArrowDamage(m_TalentMultiArrow.m_level + m_WeaponList[nEquipedIndex].m_TalentMultiArrow);
        GameRunningData.m_pIns.extraEXP = m_TalentExtraEXP.Value(m_TalentExtraEXP.m_level);
        GameRunningData.m_pIns.extraGold = m_TalentExtraGold.Value(m_TalentExtraGold.m_level);
        GameRunningData.m_pIns.TalentHP = m_TalentPenetrateShot.Value(m_TalentPenetrateShot.m_level);
        GameRunningData.m_pIns.Mana = m_Mana_01.Value(m_Mana_01.m_level);

        GameRunningData.m_pIns.Fire_01 = m_Fire_01.Value(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01 = m_Ice_01.Value(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01 = m_Thunder_01.Value(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_01_DeltaTime = m_Fire_01.RealValue(m_Fire_01.m_level);
        GameRunningData.m_pIns.Ice_01_DeltaTime = m_Ice_01.RealValue(m_Ice_01.m_level);
        GameRunningData.m_pIns.Thunder_01_DeltaTime = m_Thunder_01.RealValue(m_Thunder_01.m_level);

        GameRunningData.m_pIns.Fire_02 = m_Fire_02.Value(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02 = m_Ice_02.Value(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02 = m_Thunder_02.Value(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_02_DeltaTime = m_Fire_02.RealValue(m_Fire_02.m_level);
        GameRunningData.m_pIns.Ice_02_DeltaTime = m_Ice_02.RealValue(m_Ice_02.m_level);
        GameRunningData.m_pIns.Thunder_02_DeltaTime = m_Thunder_02.RealValue(m_Thunder_02.m_level);

        GameRunningData.m_pIns.Fire_03 = m_Fire_03.Value(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03 = m_Ice_03.Value(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03 = m_Thunder_03.Value(m_Thunder_03.m_level);

        GameRunningData.m_pIns.Fire_03_DeltaTime = m_Fire_03.RealValue(m_Fire_03.m_level);
        GameRunningData.m_pIns.Ice_03_DeltaTime = m_Ice_03.RealValue(m_Ice_03.m_level);
        GameRunningData.m_pIns.Thunder_03_DeltaTime = m_Thunder_03.RealValue(m_Thunder_03.m_level);
    }
    /// <summary>
    /// Equips the selected spell tier for its element by storing 0, 1 or 2 under
    /// CurrentMagicEquip_Fire, _Ice or _Thunder according to the cell, then redraws the magic tab.
    /// Mana (cell 0) stores nothing.
    /// </summary>
    void Invoke_MagicEquip()
    {
        SoundController.m_pIns.PlaySoundByName("Equip");

        if (nSeleted == 1)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Fire", 0);
        }
        else if (nSeleted == 2)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Ice", 0);
        }
        else if (nSeleted == 3)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Thunder", 0);
        }
        else if (nSeleted == 4)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Fire", 1);
        }
        else if (nSeleted == 5)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Ice", 1);
        }
        else if (nSeleted == 6)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Thunder", 1);
        }
        else if (nSeleted == 7)    
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Fire", 2);
        }
        else if (nSeleted == 8)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Ice", 2);
        }
        else if (nSeleted == 9)
        {
            PlayerPrefs.SetInt("CurrentMagicEquip_Thunder", 2);
        }

        FreshUI_Tab03();
        // Hidden after the redraw, because FreshUI_Tab03 may have turned it on for the selected
        // cell.
        MagicEquip.active = false;
    }

    /// <summary>
    /// Tutorial redirect for the talent tab: opens tab 0 and selects Strength, then clears weapon
    /// purchase texts and buttons.
    /// </summary>
    void TeachTalentUI()
    {
        ShowTab_01();
        Table_01_Strength();
        WeaponBuyGroup.SetActiveRecursively(false);
        WeaponGemsNumber.Text = string.Empty;

    }

    /// <summary>
    /// Tutorial redirect for the magic tab. It sets nSeleted to Fire_01 (cell 1) after
    /// CloseAllTable, which resets the selection to 0, and before ShowTable, so the redraw already
    /// targets that cell. It then marks tab button 2 as active.
    /// </summary>
    void TeachMagicUI()
    {
        nTab = 2;
        CloseAllTable();
        nSeleted = 1;
        ShowTable();
       
        for (int i = 0; i < RadioBtn_Tab.Length; ++i)
        {
            RadioBtn_Tab[i].SetState(1);
        }
        RadioBtn_Tab[2].SetState(0);
    }

    /// <summary>
    /// Tutorial redirect for the weapon tab: refreshes unlocks, selects slot 1, redraws, marks tab
    /// button 1 as active, and forces the equip button on while hiding the buy group.
    /// </summary>
    void TeachWeaponUI()
    {
        FreshWeaponLevel();
        nTab = 1;
        CloseAllTable();
        nSeleted = 1;
        ShowTable();

        FreshUI_Weapon();
        for (int i = 0; i < RadioBtn_Tab.Length; ++i)
        {
            RadioBtn_Tab[i].SetState(1);
        }
        RadioBtn_Tab[1].SetState(0);
        WeaponBuyGroup.SetActiveRecursively(false);
        WeaponGemsNumber.Text = string.Empty;
        EquipGroup.SetActiveRecursively(true);
    }
    /// <summary>
    /// Clears the three tutorial-done flags so that CheckTalentTeach can start them again, equips
    /// slot 0 and resets talent data.
    /// </summary>
    void ReTeach_Talent()
    {
        PlayerPrefs.SetInt("TeachTalent", 0);
        PlayerPrefs.SetInt("TeachMagic", 0);
        PlayerPrefs.SetInt("TeachWeapon", 0);
        PlayerPrefs.SetInt("CurrentEquip", 0);
        ResetTalent();
    }
    void SkipWhenTutorial()
    {
        if (GameRunningData.m_pIns.g_TeachStep_Talent > 0 && nSeleted != 0)
        {
            return;
        }
    }

    /// <summary>
    /// Unlocks weapon tiers from PlayerPrefs PlayerLevel: level 2 opens slots 1-3, 5 opens 4-6, 10
    /// opens 7-9, 20 opens 10-12, 30 opens 13-15 and 40 opens 16-18. The first slot of each open
    /// tier gets level 1 for free. Below a threshold all three slots lock and that first slot goes
    /// back to level 0. Example: PlayerLevel 12 unlocks slots 1-9 and locks 10-18.
    /// </summary>
    void FreshWeaponLevel()
    {
        // An absent key reads as 0, which locks every tier.
        int nLevel = PlayerPrefs.GetInt("PlayerLevel");

        if (nLevel >= 2)
        {
            Classify_02[1].SendMessage("HideGrayBackground");
            m_Weapon_01.m_bLock = false;
            m_Weapon_01.m_level = 1;
            m_WeaponList[1].m_level = 1;
            Classify_02[2].SendMessage("HideGrayBackground");
            m_Weapon_02.m_bLock = false;
            Classify_02[3].SendMessage("HideGrayBackground");
            m_Weapon_03.m_bLock = false;
        }
        else
        {
            Classify_02[1].SendMessage("ShowLock");
            m_Weapon_01.m_bLock = true;
            m_Weapon_01.m_level = 0;
            m_WeaponList[1].m_level = 0;
            Classify_02[2].SendMessage("ShowLock");
            m_Weapon_02.m_bLock = true;
            Classify_02[3].SendMessage("ShowLock");
            m_Weapon_03.m_bLock = true;
        }

        if (nLevel >= 5)
        {
            Classify_02[4].SendMessage("HideGrayBackground");
            m_Weapon_04.m_bLock = false;
            m_Weapon_04.m_level = 1;
            m_WeaponList[4].m_level = 1;
            Classify_02[5].SendMessage("HideGrayBackground");
            m_Weapon_05.m_bLock = false;
            Classify_02[6].SendMessage("HideGrayBackground");
            m_Weapon_06.m_bLock = false;
        }
        else
        {
            Classify_02[4].SendMessage("ShowLock");
            m_Weapon_04.m_bLock = true;
            m_Weapon_04.m_level = 0;    
            m_WeaponList[4].m_level = 0;
            Classify_02[5].SendMessage("ShowLock");
            m_Weapon_05.m_bLock = true;
            Classify_02[6].SendMessage("ShowLock");
            m_Weapon_06.m_bLock = true;
        }

        if (nLevel >= 10)
        {
            Classify_02[7].SendMessage("HideGrayBackground");
            m_Weapon_07.m_bLock = false;
            m_Weapon_07.m_level = 1;
            m_WeaponList[7].m_level = 1;
            Classify_02[8].SendMessage("HideGrayBackground");
            m_Weapon_08.m_bLock = false;            
            Classify_02[9].SendMessage("HideGrayBackground");
            m_Weapon_09.m_bLock = false;
        }
        else
        {
            Classify_02[7].SendMessage("ShowLock");
            m_Weapon_07.m_bLock = true;
            m_Weapon_07.m_level = 0;
            m_WeaponList[7].m_level = 0;
            Classify_02[8].SendMessage("ShowLock");
            m_Weapon_08.m_bLock = true;
            Classify_02[9].SendMessage("ShowLock");
            m_Weapon_09.m_bLock = true;
        }

        if (nLevel >= 20)
        {
            Classify_02[10].SendMessage("HideGrayBackground");
            m_Weapon_10.m_bLock = false;
            m_Weapon_10.m_level = 1;
            m_WeaponList[10].m_level = 1;
            Classify_02[11].SendMessage("HideGrayBackground");
            m_Weapon_11.m_bLock = false;
            Classify_02[12].SendMessage("HideGrayBackground");
            m_Weapon_12.m_bLock = false;
        }
        else
        {
            Classify_02[10].SendMessage("ShowLock");
            m_Weapon_10.m_bLock = true;
            m_Weapon_10.m_level = 0;
            m_WeaponList[10].m_level = 0;
            Classify_02[11].SendMessage("ShowLock");
            m_Weapon_11.m_bLock = true;
            Classify_02[12].SendMessage("ShowLock");
            m_Weapon_12.m_bLock = true;
        }

        if (nLevel >= 30)
        {
            Classify_02[13].SendMessage("HideGrayBackground");
            m_Weapon_13.m_bLock = false;
            m_Weapon_13.m_level = 1;
            m_WeaponList[13].m_level = 1;
            Classify_02[14].SendMessage("HideGrayBackground");
            m_Weapon_14.m_bLock = false;
            Classify_02[15].SendMessage("HideGrayBackground");
            m_Weapon_15.m_bLock = false;
        }
        else
        {
            Classify_02[13].SendMessage("ShowLock");
            m_Weapon_13.m_bLock = true;
            m_Weapon_13.m_level = 0;
            m_WeaponList[13].m_level = 0;
            Classify_02[14].SendMessage("ShowLock");
            m_Weapon_14.m_bLock = true;
            Classify_02[15].SendMessage("ShowLock");
            m_Weapon_15.m_bLock = true;
        }


        if (nLevel >= 40)
        {
            Classify_02[16].SendMessage("HideGrayBackground");
            m_Weapon_16.m_bLock = false;
            m_Weapon_16.m_level = 1;
            m_WeaponList[16].m_level = 1;
            Classify_02[17].SendMessage("HideGrayBackground");
            m_Weapon_17.m_bLock = false;
            Classify_02[18].SendMessage("HideGrayBackground");
            m_Weapon_18.m_bLock = false;
        }
        else
        {
            Classify_02[16].SendMessage("ShowLock");
            m_Weapon_16.m_bLock = true;
            m_Weapon_16.m_level = 0;
            m_WeaponList[16].m_level = 0;
            Classify_02[17].SendMessage("ShowLock");
            m_Weapon_17.m_bLock = true;
            Classify_02[18].SendMessage("ShowLock");
            m_Weapon_18.m_bLock = true;
        }

        // All weapon levels, including the free ones set above, are written to PlayerPrefs.
        SaveWeapon();
    }

    /// <summary>
    /// Writes the m_level of all 23 weapon entries to the keys Weapon_00_Level through
    /// Weapon_18_Level and Weapon_97_Level through Weapon_100_Level. For slots 19-22 the key uses
    /// the weapon's class number, not its slot.
    /// </summary>
    public void SaveWeapon()
    {
        PlayerPrefs.SetInt("Weapon_00_Level", m_WeaponList[0].m_level);
        PlayerPrefs.SetInt("Weapon_01_Level", m_WeaponList[1].m_level); 
        PlayerPrefs.SetInt("Weapon_02_Level", m_WeaponList[2].m_level);
        PlayerPrefs.SetInt("Weapon_03_Level", m_WeaponList[3].m_level);
        PlayerPrefs.SetInt("Weapon_04_Level", m_WeaponList[4].m_level);
        PlayerPrefs.SetInt("Weapon_05_Level", m_WeaponList[5].m_level);
        PlayerPrefs.SetInt("Weapon_06_Level", m_WeaponList[6].m_level);
        PlayerPrefs.SetInt("Weapon_07_Level", m_WeaponList[7].m_level);
        PlayerPrefs.SetInt("Weapon_08_Level", m_WeaponList[8].m_level);
        PlayerPrefs.SetInt("Weapon_09_Level", m_WeaponList[9].m_level);
        PlayerPrefs.SetInt("Weapon_10_Level", m_WeaponList[10].m_level);
        PlayerPrefs.SetInt("Weapon_11_Level", m_WeaponList[11].m_level);
        PlayerPrefs.SetInt("Weapon_12_Level", m_WeaponList[12].m_level);
        PlayerPrefs.SetInt("Weapon_13_Level", m_WeaponList[13].m_level);
        PlayerPrefs.SetInt("Weapon_14_Level", m_WeaponList[14].m_level);
        PlayerPrefs.SetInt("Weapon_15_Level", m_WeaponList[15].m_level);
        PlayerPrefs.SetInt("Weapon_16_Level", m_WeaponList[16].m_level);
        PlayerPrefs.SetInt("Weapon_17_Level", m_WeaponList[17].m_level);
        PlayerPrefs.SetInt("Weapon_18_Level", m_WeaponList[18].m_level);
        // gems
        PlayerPrefs.SetInt("Weapon_97_Level", m_WeaponList[19].m_level);
        PlayerPrefs.SetInt("Weapon_98_Level", m_WeaponList[20].m_level);
        PlayerPrefs.SetInt("Weapon_99_Level", m_WeaponList[21].m_level);
        PlayerPrefs.SetInt("Weapon_100_Level", m_WeaponList[22].m_level);
    }

    /// <summary>
    /// Equips slot 1 for the weapon tutorial, whatever is currently selected.
    /// </summary>
    void Invoke_Equip_Teach()
    {
        nSeleted = 1;
        Invoke_Equip();
    }

    /// <summary>
    /// Starts at most one tutorial per call, in the order talent, magic, weapon, each only while
    /// its PlayerPrefs flag is 0. The talent tutorial starts at stage 3 or with 500 coins or more,
    /// the magic tutorial at stage 4 or with 9 gems or more, and the weapon tutorial once
    /// PlayerLevel is 2 or more and the stage is 3 or more.
    /// </summary>
    void CheckTalentTeach()
    {
        if (PlayerPrefs.GetInt("TeachTalent") == 0)
        {
            if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Coins") >= 500)
            {
                TutorialManager.SendMessage("StartTeachTalent");
                Debug.Log(":  StartTeachTalent  +++++++++++++++++++");
                return;
            }
        }

        if (PlayerPrefs.GetInt("TeachMagic") == 0)
        {
            if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Gems") >= 9)
            {
                TutorialManager.SendMessage("StartTeachMagic");
                return;
            }
        }

        if (PlayerPrefs.GetInt("TeachWeapon") == 0)
        {
            if (PlayerPrefs.GetInt("PlayerLevel") >= 2 && PlayerPrefs.GetInt("Level") >= 3)
            {
                TutorialManager.SendMessage("StartTeachWeapon");
                return;
            }
        }
    }

    /// <summary>
    /// Counts actionable entries for the three tips badges. Talents 0-8 count when affordable in
    /// coins, unlocked and below m_MaxLevel; spells 9-18 count when affordable in gems, unlocked
    /// and below m_MaxLevel - 1. The weapon badge turns on when the player level has passed a tier
    /// threshold and the equipped slot is below that tier's first slot.
    /// </summary>
    void CheckTips()
    {
        int nCoins = PlayerPrefs.GetInt("Coins");
        int nPlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
        int nGems = PlayerPrefs.GetInt("Gems");

        int nTalentTips = 0;
        int nWeaponTips = 0;
        int nMagicTips = 0;

        //  check talent tips;

        
        for (int i = 0; i < 9; ++i)
        {
            // StrikeShot (index 5) is left out of the talent count.
            if (nCoins >= m_TalentList[i].Require() && i != 5 && !m_TalentList[i].m_loaded && m_TalentList[i].m_level < m_TalentList[i].m_MaxLevel)
            {
                nTalentTips++;
            }
        }

        if (nTalentTips > 0)
        {
            TalentTipsGroup.SetActive(true);
            TalentTipsGroup.SendMessage("FreshTipsNumber", nTalentTips);
        }
        else
        {
            TalentTipsGroup.SetActive(false);
        }

        // The lock flags of the tier-2 and tier-3 spells are refreshed before counting, whether or
        // not the magic tab has been drawn.
        FreshMagicLevel();

        for (int i = 9; i < 19; ++i)
        {
            if (nGems >= m_TalentList[i].Require() && !m_TalentList[i].m_loaded && m_TalentList[i].m_level < m_TalentList[i].m_MaxLevel-1)
            {
                nMagicTips++;
            }
        }

        if (nMagicTips > 0)
        {
            MagicTipsGroup.SetActive(true);
            MagicTipsGroup.SendMessage("FreshTipsNumber", nMagicTips);
        }
        else
        {
            MagicTipsGroup.SetActive(false);
        }

        //  check weapon uslock tips
        int nEquipedIndex = PlayerPrefs.GetInt("CurrentEquip");

        // Only the first matching tier counts, so the weapon count is 0 or 1. Example: PlayerLevel
        // 12 with slot 5 equipped fails the first two tests and matches the third (level 10 or
        // more, slot below 7).
        if (nPlayerLevel >= 2 && nEquipedIndex < 1)
        {
            nWeaponTips++;
        }
        else if (nPlayerLevel >= 5 && nEquipedIndex < 4)
        {
            nWeaponTips++;
        }
        else if (nPlayerLevel >= 10 && nEquipedIndex < 7)
        {
            nWeaponTips++;
        }
        else if (nPlayerLevel >= 20 && nEquipedIndex < 10)
        {
            nWeaponTips++;
        }
        else if (nPlayerLevel >= 30 && nEquipedIndex < 13)
        {
            nWeaponTips++;
        }
        else if (nPlayerLevel >= 40 && nEquipedIndex < 16)
        {
            nWeaponTips++;
        }

        if (nWeaponTips > 0)
        {
            WeaponTipsGroup.SetActive(true);
        }
        else
        {
            WeaponTipsGroup.SetActive(false);
        }
    }
}
