/*
 * Counter bar for ammo, coins, premium currency and kills, in a menu layout or an in-game layout.
 * Update polls the values every frame, rewrites a label only when its value differs from the
 * remembered one, and starts FlashText when a value rises, stopping any flash already running on
 * that label. Only the equipped bullet type is shown, and it is chosen again whenever the equipped
 * slot changes. While any popup is visible the plus buttons are hidden and the add handlers do
 * nothing; afterwards the buttons return to their earlier states.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GSPanelPlayerInfoController : MonoBehaviour
{
	public enum Layout
	{
		Menu,
		InGame
	}
	public Layout currentLayout;
	public BulletType currentBullets;
	
	public Color colorHighlight;
	
	/// <summary>
	/// Set while HideAllPlusButtonsWhileAnyPopupIsDisplayed runs, so Update starts it only once per
	/// popup.
	/// </summary>
	private bool hideAllPlusButtons;
	
	public GameObject ammoRegular;
	public Text ammoRegularAmount;
	public GameObject ammoRegularButton;
	/// <summary>
	/// Last value shown. Setup sets it to -1, so any first value counts as a rise and is both
	/// written and flashed.
	/// </summary>
	private int rememberedAmmmoRegular;
	private Coroutine coroutineAmmoRegularFlash;
	/// <summary>
	/// The colour a label returns to after a flash, cached in Setup.
	/// </summary>
	private Color ammoColorRegular;
	
	public GameObject ammoPiercing;
	public Text ammoPiercingAmount;
	public GameObject ammoPiercingButton;
	private int rememberedAmmoPiercing;
	private Coroutine coroutineAmmoPiercingFlash;
	private Color ammoPiercingColorRegular;
	
	public GameObject ammoExplo;
	public Text ammoExploAmount;
	public GameObject ammoExploButton;
	private int rememberedAmmoExplo;
	private Coroutine coroutineAmmoExploFlash;
	private Color ammoExploColorRegular;

	//currency-coins
	public GameObject coins;
	public Text coinsAmount;
	public GameObject coinsButton;
	private int rememberedCoins;
	private Coroutine coroutineCoinsFlash;
	private Color coinsColorRegular;

	//currency-premium
	public GameObject premiumCurrency;
	public Text premiumCurrencyAmount;
	public GameObject premiumCurrencyButton;
	private int rememberedPremiumCurrency;
	private Coroutine coroutineDiamondsFlash;
	private Color premiumCurrencyColorRegular;
	
	public GameObject keys;
	public Text keysAmount;
    public GameObject keysButton;
	
	public GameObject enemiesKilled;
	public Text enemiesKilledAmount;

	public int enemiesKilledLast;
	
	
	void Start () 
	{
		Setup();
	}

	void Setup()
	{
		// Regular colours are cached before any flash runs, because FlashText restores labels to
		// them.
		ammoColorRegular = ammoRegularAmount.color;
		ammoPiercingColorRegular = ammoPiercingAmount.color;
		ammoExploColorRegular = ammoExploAmount.color;
		coinsColorRegular = coinsAmount.color;
		premiumCurrencyColorRegular = premiumCurrencyAmount.color;


        //ammo is common in both views

        SetupAmmo();
		
		// The menu shows total coins and premium currency; the game shows this run's coins and
		// kills; keys are hidden in both. The menu branch leaves the premium and keys buttons in
		// their scene state.
		switch (currentLayout)
		{
		case GSPanelPlayerInfoController.Layout.Menu:
			coins.SetActive(true);
		    coinsButton.SetActive(true);
			premiumCurrency.SetActive(true);
        	premiumCurrency.SetActive(true);

        	keys.SetActive(false);
            keys.SetActive(false);
			
			enemiesKilled.SetActive(false);
			break;
		case GSPanelPlayerInfoController.Layout.InGame:
			coins.SetActive(true);
            coinsButton.SetActive(false);
			premiumCurrency.SetActive(false);
        	premiumCurrencyButton.SetActive(false);

        	keys.SetActive(false);
        	keysButton.SetActive(false);
			
			enemiesKilled.SetActive(true);
			break;
		}
		
		rememberedCoins = -1;
		rememberedPremiumCurrency = -1;
		rememberedAmmmoRegular = -1;
		rememberedAmmoPiercing = -1;
		rememberedAmmoExplo = -1;
		enemiesKilledLast = -1;
		hideAllPlusButtons = false;
	}

    public void SetupAmmoIngame(BulletType type)
    {
        currentBullets = type;
        SetupAmmo();
    }

    private void SetupAmmo()
    {
        // All three rows are hidden first, so a type without a case leaves none visible.
        ammoRegular.SetActive(false);
        ammoRegularButton.SetActive(false);
        ammoPiercing.SetActive(false);
        ammoPiercingButton.SetActive(false);
        ammoExplo.SetActive(false);
        ammoExploButton.SetActive(false);
        // currentBullets always ends equal to the equipped slot, which is what Update compares
        // against.
        currentBullets = DWEquipmentManager.bulletSlot;
        switch (currentBullets)
        {
            case BulletType.Basic:
                ammoRegular.SetActive(true);
                ammoRegularButton.SetActive(true);
                break;
            case BulletType.Piercing:
                ammoPiercing.SetActive(true);
                ammoPiercingButton.SetActive(true);
                break;
            case BulletType.Explo:
                ammoExplo.SetActive(true);
                ammoExploButton.SetActive(true);
                break;
        }
    }

	void Update () 
	{
        // Rebuilds the ammo row when the equipped bullet type changes.
        if (currentBullets != DWEquipmentManager.bulletSlot)
            SetupAmmo();

		int ammoRegularActuall = PlayerInfo.GetAmmoAmount(BulletType.Basic, true);
		int ammoPiercingActuall = PlayerInfo.GetAmmoAmount(BulletType.Piercing, true);
		int ammoExploActuall = PlayerInfo.GetAmmoAmount(BulletType.Explo, true);
		// Kills read 0 when there is no GameController, as in the menu.
		int scullsActuall = GameController.instance != null ? GameController.instance.GetZombiesKilled() : 0;

        if (ammoRegular.activeSelf)
        {
            // The label check makes the infinite branch run only once; later frames fall through
            // to the else branch.
            if (DWSupportManager.InfiniteAmmo() && ammoRegularAmount.text != Lang.instance.infinite_ammo_amount)
            {
                ammoRegularAmount.text = string.Empty + Lang.instance.infinite_ammo_amount;
                ammoRegularButton.SetActive(false);
            }
            else
            {

                if (rememberedAmmmoRegular < ammoRegularActuall)
                {
                    // Stopping the previous flash keeps two coroutines from writing the colour at
                    // the same time.
                    if (coroutineAmmoRegularFlash != null)
                    {
                        StopCoroutine(coroutineAmmoRegularFlash);
                    }
                    coroutineAmmoRegularFlash = StartCoroutine(FlashText(ammoRegularAmount, ammoColorRegular));
                }
            }

            if (rememberedAmmmoRegular != ammoRegularActuall)
            {
                rememberedAmmmoRegular = ammoRegularActuall;
                ammoRegularAmount.text = string.Empty + ammoRegularActuall;
            }
                
        }
			

		// The piercing and explosive labels are also written every frame, before the change check.
		if (ammoPiercing.activeSelf)
		{		ammoPiercingAmount.text = string.Empty + ammoPiercingActuall;
			if (rememberedAmmoPiercing < ammoPiercingActuall)
			{
				if (coroutineAmmoPiercingFlash != null)
				{
					StopCoroutine(coroutineAmmoPiercingFlash);
				}
				coroutineAmmoPiercingFlash = StartCoroutine(FlashText(ammoPiercingAmount, ammoPiercingColorRegular));
			}

			if (rememberedAmmoPiercing != ammoPiercingActuall)
			{
				rememberedAmmoPiercing = ammoPiercingActuall;
				ammoPiercingAmount.text = string.Empty + ammoPiercingActuall;
			}
				
		}
			

		if (ammoExplo.activeSelf)
		{   ammoExploAmount.text = string.Empty + ammoExploActuall;

			if (rememberedAmmoExplo < ammoExploActuall)
			{
				if (coroutineAmmoExploFlash != null)
				{
					StopCoroutine(coroutineAmmoExploFlash);
				}
				coroutineAmmoExploFlash = StartCoroutine(FlashText(ammoExploAmount, ammoExploColorRegular));
				rememberedAmmoExplo = ammoExploActuall;
			}

			if (rememberedAmmoExplo != ammoExploActuall)
			{
				rememberedAmmoExplo = ammoExploActuall;
				ammoExploAmount.text = string.Empty + ammoExploActuall;
			}
		}
		
		if (coins.activeSelf)
		{
			//if coins in menu - show player's total coins
			//if coins in gameplay - show coins collected this run
			if (currentLayout == Layout.Menu)
			{
				// In the menu, rememberedCoins moves only on a rise, so after a drop no flash
				// comes until the total passes the old peak: remembered 500, spend to 300, earn
				// back to 450, no flash.
				coinsAmount.text = PlayerInfo.Coins.ToString();

			     if (rememberedCoins < PlayerInfo.Coins)
			     {
				    if (coroutineCoinsFlash != null)
				    {
					    StopCoroutine(coroutineCoinsFlash);
				     }
					coroutineCoinsFlash = StartCoroutine(FlashText(coinsAmount, coinsColorRegular));
					rememberedCoins = PlayerInfo.Coins;
			     }
			}
			else 
			{
			     // In game, the run's multiplied coins are shown without a flash.
			     if (rememberedCoins != GameController.instance.GetMultipliedCoinsThisRun())
			     {
			        rememberedCoins = GameController.instance.GetMultipliedCoinsThisRun();
				    coinsAmount.text = GameController.instance.GetMultipliedCoinsThisRun().ToString();
			     }
			}
		}

		    if (premiumCurrency.activeSelf)
			{	
				if (rememberedPremiumCurrency < PlayerInfo.Diamonds)
				{
					if (coroutineDiamondsFlash != null) 
					{
						StopCoroutine(coroutineDiamondsFlash);
					}
					coroutineDiamondsFlash = StartCoroutine(FlashText(premiumCurrencyAmount, premiumCurrencyColorRegular));
				}
				
				if (rememberedPremiumCurrency != PlayerInfo.Diamonds)
				{
					rememberedPremiumCurrency = PlayerInfo.Diamonds;
					premiumCurrencyAmount.text = PlayerInfo.Diamonds.ToString();
				}
			}	
		
		if (enemiesKilled.activeSelf)
		{
			if (enemiesKilledLast != scullsActuall)
			{
				enemiesKilledLast = scullsActuall;
				enemiesKilledAmount.text = string.Empty + scullsActuall;
			}
		}
		
		if (!hideAllPlusButtons)
		{
			// The coroutine sets hideAllPlusButtons before its first yield, so the next frame does
			// not start another one. It runs on the menu manager, so it still brings the buttons
			// back when this bar is switched off while the popup shows.
			if (IsAnyPopupDisplayed())
			{
				GSMenuManager.instance.StartCoroutine(HideAllPlusButtonsWhileAnyPopupIsDisplayed());
			}
		}
	}
	
	IEnumerator HideAllPlusButtonsWhileAnyPopupIsDisplayed()
	{
		hideAllPlusButtons = true;
		// States are saved before hiding and restored as they were, so button changes made while a
		// popup is visible are overwritten by the restore.
		bool ammoRegularRememberedButtonState = ammoRegularButton.activeSelf;
		bool ammoPiercingRememberedButtonState = ammoPiercingButton.activeSelf;
		bool ammoExploRememberedButtonState = ammoExploButton.activeSelf;
		bool coinsRememberedButtonState = coinsButton.activeSelf;
		bool premiumCurrencyRememberedButtonState = premiumCurrencyButton.activeSelf;
		
		ammoRegularButton.SetActive(false);
		ammoPiercingButton.SetActive(false);
		ammoExploButton.SetActive(false);
		coinsButton.SetActive(false);
		premiumCurrencyButton.SetActive(false);
		while (IsAnyPopupDisplayed())
		{
			yield return null;
		}
		ammoRegularButton.SetActive(ammoRegularRememberedButtonState);
		ammoPiercingButton.SetActive(ammoPiercingRememberedButtonState);
		ammoExploButton.SetActive(ammoExploRememberedButtonState);
		coinsButton.SetActive(coinsRememberedButtonState);
		premiumCurrencyButton.SetActive(premiumCurrencyRememberedButtonState);
		hideAllPlusButtons = false;
	}
	
	IEnumerator FlashText(Text text, Color defaultColor)
	{
		text.color = colorHighlight;
		yield return new WaitForSeconds(0.7f);
		float fadeTime = 0.5f;
		do
		{
			fadeTime -= Time.deltaTime;
			// Holds the highlight for 0.7 s, then fades over 0.5 s as lerp falls from near 1 to 0;
			// at 0.25 s in, lerp is 0.5, halfway to the default colour. Color.Lerp clamps the
			// final negative value, and the colour is then set exactly.
			float lerp = fadeTime / 0.5f;
			text.color = Color.Lerp(defaultColor, colorHighlight, lerp);
			yield return null;
		} while (fadeTime > 0);
		text.color = defaultColor;
		yield return null;
	}
	
	public void OnClickAddAmmo()
	{
		if (IsAnyPopupDisplayed())
		{
			return;
		}
		// The launch section is set before the shop is shown, so the shop opens on ammo.
		GSPanelShop shop = GSMenuManager.instance.GetPanel(GSMenuManager.MenuPanelType.Shop).GetComponent<GSPanelShop>();
		shop.SetLaunchSection(GSPanelShop.ShopMenuSection.Ammo);
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Shop);
	}
	
	public void OnClickAddCurrency()
	{
		if (IsAnyPopupDisplayed())
		{
			return;
		}
		GSPanelShop shop = GSMenuManager.instance.GetPanel(GSMenuManager.MenuPanelType.Shop).GetComponent<GSPanelShop>();
		shop.SetLaunchSection(GSPanelShop.ShopMenuSection.Premium);
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Shop);
	}
	
	public void OnClickAddDiamonds()
	{
		if (IsAnyPopupDisplayed())
		{
			return;
		}
		// Same as OnClickAddCurrency, which checks for popups again.
		OnClickAddCurrency();
	}
	
	
	private bool IsAnyPopupDisplayed()
	{
        // Reports no popup when the menu manager or the popups manager is absent.
        return GSMenuManager.instance != null && GSMenuManager.instance.popupsManager != null &&
               GSMenuManager.instance.popupsManager.IsAnyPopupVisible();
	}
	
}
