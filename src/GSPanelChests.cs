/*
 * Shows the crystal price of the three chest types and, when one is bought, sets up and opens the
 * chest popup through GSMenuManager's popups manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSPanelChests : MonoBehaviour {
    
    public Text[]  textsChestPrices;
    
    private Animator menuAnimator;
    
    void Awake(){
        menuAnimator = gameObject.GetComponentInParent<Animator>();
    }
    
    void Start () {
        Refresh();

	}
    
    void OnEnable(){
        Refresh();
        if (menuAnimator != null){
            // Plays the fade-in each time the panel is enabled, if a parent Animator was found in
            // Awake.
            menuAnimator.Play("chests_fadeIn");    
        }
    }
    
    private void Refresh(){
        // The text slots map as 0 Unique, 1 Rare, 2 Common.
        textsChestPrices[0].text = "" + DWShopInfo.treasureChestPriceCrystals[GSTreasureChestType.Unique];
        textsChestPrices[1].text = "" + DWShopInfo.treasureChestPriceCrystals[GSTreasureChestType.Rare];
        textsChestPrices[2].text = "" + DWShopInfo.treasureChestPriceCrystals[GSTreasureChestType.Common];
    }
    
    public void OnClickBuy(int packId){
        // packId is cast to GSTreasureChestType, so the button values must match that enum. The
        // popup is set up before it is shown.
        int prix = DWShopInfo.treasureChestPriceCrystals[(GSTreasureChestType)packId];
        
        GameObject pop = GSMenuManager.instance.popupsManager.GetPopupByType(GSPopup.Type.Chests);
        GSPopupChests popup = pop.GetComponent<GSPopupChests>();
        popup.Setup(packId);
        GSMenuManager.instance.popupsManager.ShowPopup(popup.gameObject);
    }
}
