/*
 * Drives a three-tab shop screen for upgrades, weapons and consumables, reading and writing shared
 * game state in StaticVariables and per-item progress in PlayerPrefs. Button presses arrive as
 * strings at OnButtonClick, which acts only while the game is in weapon selection and routes each
 * name to a page switch, a coin purchase or a rewarded-video request. Each purchase or reward
 * changes the shared counters and then re-runs the open page's refresh method, which rebuilds its
 * texts and buttons from that state. The refresh methods also cache current prices, so a coin
 * purchase relies on its page having been drawn first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeHandler : MonoBehaviour
{
    /// <summary>
    /// Tab buttons whose sprite is swapped between _Selected and _UnSelected by SetSelectedPage.
    /// </summary>
    public Image _UpgradesBtn, _WeaponButton, _ConsumablesBtn;
    public Sprite _Selected, _UnSelected;

    /// <summary>
    /// Page roots; SetSelectedPage hides all three and then shows the one picked.
    /// </summary>
    public GameObject obj_Upgrades, obj_Weapons, obj_Consumables;

    /// <summary>
    /// Open page: 1 is upgrades, 2 is weapons, 3 is consumables. Starting at 2 makes Start open the
    /// weapons page, and OnVideoSuccess reads this to decide what a finished video rewards.
    /// </summary>
    int iSelectedPage = 2;

    public PrisonerAnimationHandler scr_PlayerAnim;
    public Image _WeaponImg;
    public Sprite[] UI_Weapons;
    public GameObject[] Weapons_Player;

    #region Upgrades_Variables

    [Header("Upgrades Details")]
    public Text txt_HealthDes;
    public Text txt_PacksDes;

    public Image[] img_HealthUpgradedDisplay, img_PacksUpgradedDisplay;
    public Text txt_HealthVideoCount, txt_PacksVideoCount;
    public Text txt_HealthBuyCost, txt_PacksBuyCost;

    public GameObject obj_HealthUpgradeButtons, obj_PacksUpgradeButtons;

    /// <summary>
    /// Cost tables indexed by the current upgrade level 0 to 3. For example, at health level 2 a
    /// purchase costs 8535 coins or 5 videos.
    /// </summary>
    int[] healthUpgradeCost = new int[] {0, 3552, 8535, 15500 };
    int[] punchUpgradeCost = new int[] { 0, 5525, 10255, 18035};
    int[] healthUpgradeVideo = new int[] { 0, 3, 5,10 };
    int[] punchUpgradeVideo = new int[] { 0, 2, 6, 9 };

    /// <summary>
    /// Prices for the current levels, filled by SetUpgradeDetails and read by OnPurchaseUpgrade and
    /// OnUpgradeVideoAdsSuccess.
    /// </summary>
    int iCostHealthUpgrade, iCostPunchUpgrade;
    int iVideoHealthUpgrade, iVideoPunchUpgrade;
    #endregion

    public GameObject obj_UpgradePurchaseBtn;
    /// <summary>
    /// Which item the last button targeted: 1 for health upgrade or health pack, 2 for punch
    /// upgrade or shield pack. It is stored before a video request so the callback credits the
    /// right item.
    /// </summary>
    int selectedUpgrade = 1;

    #region Weapon Condition
    //Weapon Things
    [Header("Weapon")]
    public Text txt_WeaponCost;
    public Text txt_WeaponVideoCost, txt_WeaponDamage, txt_WeaponPower, txt_WeaponHitLife;

    public GameObject obj_Buy, Obj_Equip, obj_Equipped;
    public GameObject btn_Next, Btn_Prev;

    /// <summary>
    /// Weapon stat tables indexed by weaponToShow, seven entries each, matching the browse range 0
    /// to 6.
    /// </summary>
    int[] WeaponDamageArray = new int[] { 2, 3, 5, 7, 8, 9, 10 };
    int[] WeaponPowerArray = new int[] { 15, 22, 27, 31, 36, 40, 45 };
    int[] WeaponCostArray = new int[] { 2025, 3234, 4485, 5696, 6886, 8126, 15235 };
    int weaponToShow = 0;
    int iCostOfWeapon;
    #endregion

    #region Consumables Conditions
    [Header("Consumables")]
    public Text txt_HealthPackCost;
    public Text txt_HealthPackVideoCount, txt_HealthPackAvaliableCount;
    public Text txt_ShieldPackCost;
    public Text txt_ShieldPackVideoCount , txt_ShieldPackAvaliableCount;

    /// <summary>
    /// PlayerPrefs key prefix; appending 1 or 2 gives the video-progress key for health or shield
    /// packs.
    /// </summary>
    string str_ConsumablesVideoCheck = "ConsumablesVideoCount_";

    int healthPackCost = 1023;
    int shieldPackCost = 1210;
    int healthPackVideo = 3;
    int shieldPackVideo = 2;
    #endregion

    #region monoBehaviourFunctions
    void OnEnable()
    {
    }

    /// <summary>
    /// Opens the browser on the equipped weapon when one is set, otherwise on weapon 0, before
    /// drawing the start page.
    /// </summary>
    void Start()
    {
        if (StaticVariables.iSelectedWeapon != -1)
        {
            weaponToShow = StaticVariables.iSelectedWeapon;
            scr_PlayerAnim.SetIdleWeaponAnimation();
        }

        SetSelectedPage(iSelectedPage);
        SetSelectedWeaponEnable();
    }

    /// <summary>
    /// Shows the browsed weapon's icon, but activates only the equipped weapon's model on the
    /// player, so browsing does not change what the player holds.
    /// </summary>
    void SetSelectedWeaponEnable()
    {
        _WeaponImg.sprite = UI_Weapons[weaponToShow];
        for (int i = 0; i < Weapons_Player.Length; i++)
        {
            Weapons_Player[i].SetActive(false);
        }
        if (StaticVariables.iSelectedWeapon != -1)
        {
            Weapons_Player[StaticVariables.iSelectedWeapon].SetActive(true);
        }
    }
    #endregion

    #region Common Function
    /// <summary>
    /// The page number is stored before refreshing so later video callbacks know which page was
    /// open. A value other than 1 to 3 leaves every page hidden.
    /// </summary>
    public void SetSelectedPage(int selectedPage)
    {
        iSelectedPage = selectedPage;

        _UpgradesBtn.sprite = _UnSelected;
        _WeaponButton.sprite = _UnSelected;
        _ConsumablesBtn.sprite = _UnSelected;

        obj_Upgrades.SetActive(false);
        obj_Weapons.SetActive(false);
        obj_Consumables.SetActive(false);

        if (selectedPage == 1)
        {
            _UpgradesBtn.sprite = _Selected;
            obj_Upgrades.SetActive(true);
            SetUpgradeDetails();
        }
        else if (selectedPage == 2)
        {
            _WeaponButton.sprite = _Selected;
            obj_Weapons.SetActive(true);
            SetWeaponData();
        }
        else if (selectedPage == 3)
        {
            _ConsumablesBtn.sprite = _Selected;
            obj_Consumables.SetActive(true);
            SetConsumablesData();
        }
    }

    /// <summary>
    /// Button names come in from the UI as strings, so each name here must match the one set on the
    /// button exactly.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        Debug.Log("NAme ::" + _btnName+" :::STATE :: "+StaticVariables.mGameState);

        // Clicks outside the weapon-selection state are ignored entirely, including their sound.
        if (StaticVariables.mGameState != e_GAME_STATE.WeaponSelection)
        {
            return;
        }
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }

        if (_btnName == "WatchVideo")
        {

        }

        else if (_btnName == "Upgrades")
        {
            SetSelectedPage(1);
        }
        else if (_btnName == "Consumables")
        {
            SetSelectedPage(3);
        }
        else if (_btnName == "Weapons")
        {
            SetSelectedPage(2);
        }

        else if (_btnName == "NextWeapon")
        {
            ShowNextWeapon();
        }

        else if (_btnName == "PrevWeapon")
        {
            ShowPrevWeapon();
        }

        else if (_btnName == "BuyHealthUpgrade")
        {
            selectedUpgrade = 1;
            OnPurchaseUpgrade();
        }
        else if (_btnName == "BuyPunchUpgrade")
        {
            selectedUpgrade = 2;
            OnPurchaseUpgrade();
        }
        else if (_btnName == "VideoHealthUpgrade")
        {
            // Only selectedUpgrade is set here; the reward happens later in OnVideoSuccess when
            // the ad reports back.
            selectedUpgrade = 1;
            //Loads the video
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnVideoSuccess);
        }
        
        else if (_btnName == "VideoPunchUpgrade")
        {
            selectedUpgrade = 2;
            //Loads the video
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnVideoSuccess);
        }
     
        else if (_btnName == "BuyWeapon")
        {
            OnBuyWeapon();
        }

        else if (_btnName == "EquipWeapon")
        {
            OnEquipClick();
        }

        else if (_btnName == "HealthPackBuy")
        {
            selectedUpgrade = 1;
            OnPurchasePack();
        }

        else if (_btnName == "ShieldPackBuy")
        {
            selectedUpgrade = 2;
            OnPurchasePack();
        }
        else if (_btnName == "VideoHealthPack")
        {
            selectedUpgrade = 1;
            //Loads the video
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnVideoSuccess);
        }
        else if (_btnName == "VideoShieldPack")
        {
            selectedUpgrade = 2;
            //Loads the video
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnVideoSuccess);
        }
    }

    /// <summary>
    /// Page 1 credits upgrades and page 3 credits packs; on the weapons page a finished video
    /// changes nothing.
    /// </summary>
    private void OnVideoSuccess(eBUTTON_CALL_STATE mState)
    {
        Debug.Log("Selected Page ::" + iSelectedPage);

        if (iSelectedPage == 1)
        {
            OnUpgradeVideoAdsSuccess();
        }
        else if (iSelectedPage == 3)
        {
            OnPackVideoSuccess();
        }
    }

    #endregion

    #region Upgrades
    /// <summary>
    /// Rebuilds both upgrade rows from the stored levels, then hides the shared purchase button
    /// when both reach level 4. At level 4 or more the price lookups are skipped, since the tables
    /// hold only levels 0 to 3.
    /// </summary>
    public void SetUpgradeDetails()
    {
        int iUpgradeCount = 0;

        // Maxed out: the buy buttons go and all four progress pips show. The achievement call
        // repeats on every refresh at this level.
        if (StaticVariables.iHealthUpgrade >= 4)
        {
            obj_HealthUpgradeButtons.SetActive(false);
            txt_HealthDes.text = "Upgrade\nCompleted";
            iUpgradeCount++;
            if (AchievementsHandler.Instance)
            {
                //achievement
                AchievementsHandler.Instance.onPlayerHealthMAx();
            }
            for (int i = 0; i < 4; i++)
            {
                img_HealthUpgradedDisplay[i].enabled = true;
            }
        }
        else
        {
            // Level times 25 gives the shown bonus, e.g. level 2 reads "by 50 %", and that many
            // pips light up.
            txt_HealthDes.text = "Increase Health\nby " + (StaticVariables.iHealthUpgrade * 25) + " %";
            for (int i = 0; i < StaticVariables.iHealthUpgrade; i++)
            {
                img_HealthUpgradedDisplay[i].enabled = true;
            }

            iCostHealthUpgrade = healthUpgradeCost[StaticVariables.iHealthUpgrade];
            iVideoHealthUpgrade = healthUpgradeVideo[StaticVariables.iHealthUpgrade];

            txt_HealthBuyCost.text = "" + iCostHealthUpgrade;
            // Videos still needed equal the level's requirement minus those already watched at
            // this level, e.g. 5 - 2 = 3 at level 2. Progress is keyed per level, so each new
            // level starts its own count.
            txt_HealthVideoCount.text = "" + (healthUpgradeVideo[StaticVariables.iHealthUpgrade] - PlayerPrefs.GetInt("Video_HealthUpgrade" + StaticVariables.iHealthUpgrade));
        }

        if (StaticVariables.iPunchUpgrade >= 4)
        {
            obj_PacksUpgradeButtons.SetActive(false);
            txt_PacksDes.text = "Upgrade\nCompleted";
            iUpgradeCount++;
            if (AchievementsHandler.Instance)
            {
                //achievement
                AchievementsHandler.Instance.onPlayerPunchMAx();
            }
            for (int i = 0; i < 4; i++)
            {
                img_PacksUpgradedDisplay[i].enabled = true;
            }
        }

        else
        {
            // Same pattern as health for the punch upgrade, with its own tables and
            // "Video_PunchUpgrade" keys.
            txt_PacksDes.text = "Increase Hit\nValue by " + (StaticVariables.iPunchUpgrade * 25) + " %";
            for (int i = 0; i < StaticVariables.iPunchUpgrade; i++)
            {
                img_PacksUpgradedDisplay[i].enabled = true;
            }

            iCostPunchUpgrade = punchUpgradeCost[StaticVariables.iPunchUpgrade];
            iVideoPunchUpgrade= punchUpgradeVideo[StaticVariables.iPunchUpgrade];

            txt_PacksBuyCost.text = "" + iCostPunchUpgrade;
            txt_PacksVideoCount.text = "" + (punchUpgradeVideo[StaticVariables.iPunchUpgrade] - PlayerPrefs.GetInt("Video_PunchUpgrade" + StaticVariables.iPunchUpgrade));
        }

        // The combined purchase button hides once both upgrades are complete.
        if (iUpgradeCount == 2)
        {
            obj_UpgradePurchaseBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Raising the level and redrawing also refreshes the cached costs for the next purchase.
    /// </summary>
    void OnUpgradeHealthSuccess()
    {
        StaticVariables.iHealthUpgrade++;
        SetUpgradeDetails();
    }

    void OnUpgradePunchSuccess()
    {
        StaticVariables.iPunchUpgrade++;
        SetUpgradeDetails();
    }

    /// <summary>
    /// Uses the cost cached by the last SetUpgradeDetails call. When coins fall short, the shop
    /// page opens instead and nothing is charged.
    /// </summary>
    void OnPurchaseUpgrade()
    {
        if (selectedUpgrade == 1)
        {
            if (iCostHealthUpgrade <= StaticVariables.iTotalCoins)
            {
                StaticVariables.iTotalCoins -= iCostHealthUpgrade;
                OnUpgradeHealthSuccess();
            }
            else
            {
                MenuPageHandler.Instance.OnButtonClick("Shop");
            }
        }
        else if (selectedUpgrade == 2)
        {
            if (iCostPunchUpgrade <= StaticVariables.iTotalCoins)
            {
                StaticVariables.iTotalCoins -= iCostPunchUpgrade;
                OnUpgradePunchSuccess();
            }
            else
            {
                MenuPageHandler.Instance.OnButtonClick("Shop");
            }
        }
    }

    /// <summary>
    /// Adds one watched video to the current level's counter and levels up once the count reaches
    /// the requirement; e.g. at health level 1, the third video gives 3 &lt;= 3 and moves to level
    /// 2.
    /// </summary>
    void OnUpgradeVideoAdsSuccess()
    {
        if (selectedUpgrade == 1)
        {
			int val = PlayerPrefs.GetInt("Video_HealthUpgrade" + StaticVariables.iHealthUpgrade) + 1;
			PlayerPrefs.SetInt("Video_HealthUpgrade" + StaticVariables.iHealthUpgrade, val);
			if (iVideoHealthUpgrade <= val)
			{
				OnUpgradeHealthSuccess();
			}
			else
			{
				SetUpgradeDetails();
			}
        }
        else if (selectedUpgrade == 2)
        {
			int val = PlayerPrefs.GetInt("Video_PunchUpgrade" + StaticVariables.iPunchUpgrade) + 1;
			PlayerPrefs.SetInt("Video_PunchUpgrade" + StaticVariables.iPunchUpgrade, val);
			if (iVideoPunchUpgrade <= val)
			{
				OnUpgradePunchSuccess();
			}
			else
			{
				SetUpgradeDetails();
			}
        }
    }



    #endregion

    #region Weapons
    /// <summary>
    /// Redraws the weapon page for weaponToShow: the three action objects are hidden first so that
    /// exactly one of Buy, Equip or Equipped shows at the end.
    /// </summary>
    void SetWeaponData()
    {
        obj_Equipped.SetActive(false);
        Obj_Equip.SetActive(false);
        obj_Buy.SetActive(false);

        iCostOfWeapon = WeaponCostArray[weaponToShow];

        txt_WeaponCost.text = "" + WeaponCostArray[weaponToShow];
        txt_WeaponDamage.text = "X" + WeaponDamageArray[weaponToShow];
        txt_WeaponPower.text = "" + WeaponPowerArray[weaponToShow] + "%";
        // Shows full hit life for weapons not owned; owned weapons overwrite this below with
        // remaining hits.
        txt_WeaponHitLife.text = "" + StaticVariables.WeaponHitLifeArray[weaponToShow] + " Hits";

        SetSelectedWeaponEnable();

        // Browsing covers indices 0..6 here and in ShowNextWeapon, the 7 entries of the tables.
        if (weaponToShow == 0)
        {
            Btn_Prev.SetActive(false);
        }

        else if (weaponToShow == 6)
        {
            btn_Next.SetActive(false);
        }

        else
        {
            Btn_Prev.SetActive(true);
            btn_Next.SetActive(true);
        }
        // The ownership string is rebuilt from stored hit counts before it is read, so a weapon
        // whose hits ran out shows as buyable again.
        setWeaponBulletCountBasedLockValues();
        if (StaticVariables.strUnlockedWeapon.Substring(weaponToShow, 1) == "1")
        {
            if (weaponToShow == StaticVariables.iSelectedWeapon)
            {
                obj_Equipped.SetActive(true);
            }
            else
            {
                Obj_Equip.SetActive(true);
            }

            // Owned weapons show remaining over total hits, using the count stored under
            // str_BulletWeapon plus the index.
            txt_WeaponHitLife.text = "" + PlayerPrefs.GetInt(StaticVariables.str_BulletWeapon + weaponToShow) + "/" + StaticVariables.WeaponHitLifeArray[weaponToShow] + " Hits";
        }
        else
        {
            obj_Buy.SetActive(true);
        }
    }

    /// <summary>
    /// Produces a 7-character flag string, e.g. "1010000" when only weapons 0 and 2 have hits left.
    /// </summary>
    private void setWeaponBulletCountBasedLockValues()
    {
        string new_WeaponValue = string.Empty;
        for (int i = 0; i < StaticVariables.WeaponHitLifeArray.Length; i++)
        {
            if(PlayerPrefs.GetInt(StaticVariables.str_BulletWeapon +i) > 0)
            {
                new_WeaponValue += "1";
            }else
            {
                new_WeaponValue += "0";
            }
        }

        StaticVariables.strUnlockedWeapon = new_WeaponValue;
    }

    void WatchVideoForWeaponSuccess()
    {

    }

    /// <summary>
    /// Buying also equips the weapon at once and stores its full hit life, which makes it read as
    /// owned on the redraw. When coins fall short the shop opens instead.
    /// </summary>
    void OnBuyWeapon()
    {
        if (iCostOfWeapon <= StaticVariables.iTotalCoins)
        {
            StaticVariables.iTotalCoins -= iCostOfWeapon;
            StaticVariables.iSelectedWeapon = weaponToShow;
            scr_PlayerAnim.SetIdleWeaponAnimation();

            PlayerPrefs.SetInt(StaticVariables.str_BulletWeapon + weaponToShow, StaticVariables.WeaponHitLifeArray[weaponToShow]);
            SetWeaponData();
        }
        else
        {
            MenuPageHandler.Instance.OnButtonClick("Shop");
        }
    }

    /// <summary>
    /// Equips without cost; it is reached only from the Equip button, which SetWeaponData shows
    /// just for owned weapons.
    /// </summary>
    void OnEquipClick()
    {
        StaticVariables.iSelectedWeapon = weaponToShow;
        scr_PlayerAnim.SetIdleWeaponAnimation();
        SetWeaponData();
    }

    /// <summary>
    /// Stops at 6 so the index stays within the seven-entry tables.
    /// </summary>
    void ShowNextWeapon()
    {
        if (weaponToShow >= 6)
        {
            return;
        }

        weaponToShow++;

        SetWeaponData();
    }

    void ShowPrevWeapon()
    {
        if (weaponToShow <= 0)
        {
            return;
        }

        weaponToShow--;

        SetWeaponData();
    }
    #endregion

    #region Consumables
    /// <summary>
    /// Fills the consumables page: each pack's cost, videos left and packs owned.
    /// </summary>
    void SetConsumablesData()
    {
        // Watched videos for each pack come from PlayerPrefs, and the remaining count is the
        // requirement minus that, e.g. 3 - 1 = 2 for health.
        int healthVideoCount = PlayerPrefs.GetInt(str_ConsumablesVideoCheck + 1);
        txt_HealthPackCost.text = "" + healthPackCost;
        txt_HealthPackVideoCount.text = "" + (healthPackVideo - healthVideoCount);
        txt_HealthPackAvaliableCount.text = "" + StaticVariables.iHealthPackCount;

        int shieldVideoCount = PlayerPrefs.GetInt(str_ConsumablesVideoCheck + 2);
        txt_ShieldPackCost.text = "" + shieldPackCost;
        txt_ShieldPackVideoCount.text = "" + (shieldPackVideo - shieldVideoCount);
        txt_ShieldPackAvaliableCount.text = "" + StaticVariables.iShieldPackCount;
    }

    /// <summary>
    /// A coin purchase adds 5 packs and also clears that pack's video progress, so partly watched
    /// videos do not carry over.
    /// </summary>
    private void OnPurchasePack()
    {

        if (selectedUpgrade == 1)
        {
            if (healthPackCost <= StaticVariables.iTotalCoins)
            {
                StaticVariables.iTotalCoins -= healthPackCost;
                PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 1, 0);
                StaticVariables.iHealthPackCount += 5;
                SetConsumablesData();
            }
            else
            {
                MenuPageHandler.Instance.OnButtonClick("Shop");
            }
        }
        else if (selectedUpgrade == 2)
        {
            if (shieldPackCost <= StaticVariables.iTotalCoins)
            {
                StaticVariables.iTotalCoins -= shieldPackCost;
                PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 2, 0);
                StaticVariables.iShieldPackCount += 5;
                SetConsumablesData();
            }
            else
            {
                MenuPageHandler.Instance.OnButtonClick("Shop");
            }
        }
    }

    /// <summary>
    /// Each video adds one to the pack's counter; on reaching the requirement it grants 5 packs and
    /// resets the counter. For shields, the second video makes 2 &gt;= 2 and pays out.
    /// </summary>
    void OnPackVideoSuccess()
    {
        int videoCount = 0;

        if (selectedUpgrade == 1)
        {
            videoCount = PlayerPrefs.GetInt(str_ConsumablesVideoCheck + 1)+1;
            PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 1, videoCount);
            if (videoCount >= healthPackVideo)
            {
                StaticVariables.iHealthPackCount += 5;
                PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 1, 0);
            }
        }
        else if (selectedUpgrade == 2)
        {
            videoCount = PlayerPrefs.GetInt(str_ConsumablesVideoCheck + 2)+1;
            PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 2, videoCount);
            if (videoCount >= shieldPackVideo)
            {
                StaticVariables.iShieldPackCount += 5;
                PlayerPrefs.SetInt(str_ConsumablesVideoCheck + 2, 0);
            }
        }

        // Redraws after every video, so progress shows even when no packs were granted.
        SetConsumablesData();
    }
    #endregion
}
