/*
 * Builds the shop's item lists once, then shows one category section at a time and moves the glow
 * and outline markers onto the chosen tab button. Category alert badges are recomputed from saved
 * per-category last levels against the player's current level. This happens whenever the panel is
 * enabled or a section is picked. Choosing Customization plays camera, background and character
 * animations and starts a coroutine that reverses them once another section is chosen. Disabling
 * the panel reverses them at once. The first weapon and ammo entries are kept as targets for
 * delayed tutorial prompts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class GSPanelShop : MonoBehaviour {
	public enum ShopMenuSection {
		Weapons, Customization, Ammo, Powerups, Support, Premium, END 		
	}
    public GameObject[] shopSections;

	public GameObject[] shopSectionsContent;

	public Button[] buttonsSections;

    public string[] sectionNames;

	public GameObject[] sectionAlerts;

	public Image imageButtonSectionGlow;
	public Image imageButtonSectionOutline;

	public Text textSectionName;

	public GameObject prefabShopItem;

	/// <summary>
	/// Section currently shown; ReturnFromCustomization polls it to know when to undo the
	/// customization effects.
	/// </summary>
	private ShopMenuSection activeSection;

	/// <summary>
	/// Section to open on the next OnEnable; it is reset to Weapons after use, so a request made
	/// while the panel is hidden applies only once.
	/// </summary>
	private ShopMenuSection sectionAtLaunch;

	//Track last known levels for which alert should be shown (unlock state)
	private int playerLastLevel_W;
	private int playerLastLevel_A;
	private int playerLastLevel_P;
	private int playerLastLevel_S;

	private GSShopItem tutorialWeapon;
	private GSShopItem tutorialAmmo;

	//Custom anims
	public Animator cameraAnimator;
	public Animator backgroundAnimator;
	public Animator characterAnimator;

	public GameObject ginnyCustomizationLight;

	public GameObject droneObject;

	// Use this for initialization
	void Start () {
		
		SetupSections ();

        // SetupSections has run just above, so tutorialWeapon is filled before this delayed call
        // reads its upgrade button.
        Invoke("TutorialWeapon", 0.1f);
    }

    void OnEnable()
    {
        SetActiveSection(sectionAtLaunch);
		sectionAtLaunch = ShopMenuSection.Weapons;
		RefreshNotifications ();
    }

	void OnDisable () {
		if (activeSection == ShopMenuSection.Customization) {
			// Coroutines stop when the object is disabled, so ReturnFromCustomization would never
			// resume; the effects are reversed here instead.
			ForceReturnCameraPosition ();
		}
	}

    void TutorialWeapon()
    {
        GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickUpgradeFirstWeapon, tutorialWeapon.buttonUpgradeRegular.gameObject);
    }

    void TutorialAmmo()
    {
        GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickBuyAmmoCoins, tutorialAmmo.buttonBuyPremium.gameObject);
    }
    //
    //UI NOTIFICATION
    //
	void RefreshNotifications(){
		playerLastLevel_W = PlayerPrefs.GetInt ("2521cf38c591b441163ddb9f180c9f51.W", 0);
		playerLastLevel_A = PlayerPrefs.GetInt ("2521cf38c591b441163ddb9f180c9f51.A", 0);
		playerLastLevel_P = PlayerPrefs.GetInt ("2521cf38c591b441163ddb9f180c9f51.P", 0);
		playerLastLevel_S = PlayerPrefs.GetInt ("2521cf38c591b441163ddb9f180c9f51.S", 0);
		for (int i = 0; i < sectionAlerts.Length; i++)
		{
			sectionAlerts[i].SetActive(false);
		}
		// A category gets its alert when any item's required level lies above the saved last level
		// and at or below the player's level. For example, with saved 3 and player level 5, an
		// item needing 4 shows the badge and one needing 6 does not. Alert indices 0, 2, 3 and 4
		// match the Weapons, Ammo, Powerups and Support enum values; Customization has none.
		foreach(KeyValuePair<WeaponType, int> w in DWShopInfo.weaponRequiredLevel)
		{
			if (w.Value > playerLastLevel_W && w.Value <= PlayerInfo.Level)
			{
				sectionAlerts[(int)ShopMenuSection.Weapons].SetActive(true);
			}
		}
		foreach(KeyValuePair<BulletType, int> a in DWShopInfo.bulletRequiredLevel)
		{
			if (a.Value > playerLastLevel_A && a.Value <= PlayerInfo.Level)
			{
				sectionAlerts[(int)ShopMenuSection.Ammo].SetActive(true);
			}
		}
		foreach(KeyValuePair<PowerupType, int> p in DWShopInfo.powerupRequiredLevel)
		{
			if (p.Value > playerLastLevel_P && p.Value <= PlayerInfo.Level)
			{
				sectionAlerts[(int)ShopMenuSection.Powerups].SetActive(true);
			}
		}
		foreach(KeyValuePair<SupportType, int> s in DWShopInfo.supportRequiredLevel)
		{
			if (s.Value > playerLastLevel_S && s.Value <= PlayerInfo.Level)
			{
				sectionAlerts[(int)ShopMenuSection.Support].SetActive(true);
			}
		}

	}


	//
    //SECTION HANDLING
    //
	public void SetActiveSection(ShopMenuSection section)
    {
		RefreshNotifications ();

        // Iterates up to END, so shopSections needs one entry for each section before END.
        for (int i = 0; i < (int)ShopMenuSection.END; i++)
        {
			shopSections [i].SetActive (i == (int)section);
        }
		imageButtonSectionGlow.transform.position = buttonsSections[(int)section].transform.position;
		imageButtonSectionOutline.transform.position = buttonsSections[(int)section].transform.position;

        textSectionName.text = sectionNames[(int)section];

        activeSection = section;

		if (section == ShopMenuSection.Customization) {
			RunCustomizationPanelEffects ();
		}

		if (section == ShopMenuSection.Ammo) {
			// Uses the same delayed pattern as the weapon tutorial, and it is scheduled every time
			// the Ammo section is chosen.
			Invoke ("TutorialAmmo", 0.1f);
		}
    }

    /// <summary>
    /// Maps a section object from button wiring back to its enum by its index in shopSections; an
    /// object not in the array changes nothing.
    /// </summary>
    public void SetActiveSection(GameObject sectionObject)
    {      
        for (int i = 0; i < shopSections.Length; i++)
        {
            if (sectionObject == shopSections[i])
            {
				SetActiveSection((ShopMenuSection)i);
                return;
            }
        }
    }

	public void SetLaunchSection(ShopMenuSection section)
	{
		// When the panel is active the switch happens now; otherwise OnEnable picks up
		// sectionAtLaunch later.
		if (gameObject.activeInHierarchy) 
		{
			SetActiveSection (section);
		} else 
		{
			sectionAtLaunch = section;
		}
	}

	void SetupSections()
	{
		// Each loop count is cast directly to the item enum, and content indices 0, 2, 3 and 4
		// follow the section enum, so Customization and Premium get no generated items.
		for (int i=0; i<21; i++)
		{
			GSShopItem shopItem = Instantiate (prefabShopItem, shopSectionsContent [(int)ShopMenuSection.Weapons].transform, false).GetComponent<GSShopItem> ();

			shopItem.SetupWeapon ((WeaponType)i);
			shopItem.shopScreenSetup = true;

			if (i == 0) {
				tutorialWeapon = shopItem;
			}
		}

		for (int i=0; i<7; i++)
		{
			GSShopItem shopItem = Instantiate (prefabShopItem, shopSectionsContent [(int)ShopMenuSection.Ammo].transform, false).GetComponent<GSShopItem> ();

			shopItem.SetupAmmo ((BulletType)i);
			shopItem.shopScreenSetup = true;

			if (i == 0) {
				tutorialAmmo = shopItem;
			}
		}

		for (int i=0; i<3; i++)
		{
			GSShopItem shopItem = Instantiate (prefabShopItem, shopSectionsContent [(int)ShopMenuSection.Powerups].transform, false).GetComponent<GSShopItem> ();

			shopItem.SetupPowerup ((PowerupType)i);
			shopItem.shopScreenSetup = true;
		}

		for (int i=0; i<4; i++)
		{
			GSShopItem shopItem = Instantiate (prefabShopItem, shopSectionsContent [(int)ShopMenuSection.Support].transform, false).GetComponent<GSShopItem> ();

			shopItem.SetupSupport ((SupportType)i);
			shopItem.shopScreenSetup = true;
		}
	}

	//
	//CUSTOMIZATION SCREEN EFFECTS
	//
	private void RunCustomizationPanelEffects(){
		cameraAnimator.Play ("camera_customization");
		backgroundAnimator.Play ("customization_fade_in");
		characterAnimator.Play ("menu_idle_shop");

		droneObject.SetActive (false);
		ginnyCustomizationLight.SetActive (true);

		StartCoroutine (ReturnFromCustomization ());
	}

	private void HideCustomizationPanelEffects(){
		cameraAnimator.Play ("camera_customization_back");
		backgroundAnimator.Play ("customization_fade_out");
		characterAnimator.SetTrigger ("BACK_TO_IDLE");

		droneObject.SetActive (true);
		ginnyCustomizationLight.SetActive (false);
	}

	private IEnumerator ReturnFromCustomization(){
		// Polls once per frame until another section is chosen.
		while (activeSection == ShopMenuSection.Customization) {
			yield return null;
		}

		HideCustomizationPanelEffects ();
	}

	private void ForceReturnCameraPosition(){
		// Stops every coroutine on this component, not only the return wait, before reversing the
		// effects.
		StopAllCoroutines ();
		HideCustomizationPanelEffects ();
	}



}
