/*
 * Shop entry bought either with souls or with one crystal of a set quality. A successful purchase
 * opens the item panel and has the game manager reveal spoils. Update refreshes both buttons'
 * enabled state and price labels every frame from the player's balances.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class abstractShopGood : MonoBehaviour
{
    public int chestSpoilLevel = 20;
    public int spoilQuantity = 10;
    public GameObject shopItemPanel;
    public float soulRequired = 1000;
    public int crystalTypeRequired;
    public playerManager player;
    public gameManager gamemanager;
    public Button purchaseButton1;
    public TextMeshProUGUI purchaseButtonText1;
    public TextMeshProUGUI purchaseButtonText2;
    public Button purchaseButton2;

    void Start()
    {
        updateTexts();
    }

    void Update()
    {
        purchaseButton1.interactable = player.canAffordSoul(soulRequired);
        purchaseButton2.interactable = player.canAffordCrystal(1,crystalTypeRequired);
        purchaseButtonText1.text = "<sprite=\"soul\" index=0>"+utils.floatToStr(soulRequired,true,true,true);
        // Crystal index 0 uses sprite "crystal1" with quality colour 0, and the label also shows
        // how many of that crystal the player holds.
        purchaseButtonText2.text = "<sprite=\"crystal"+(crystalTypeRequired+1).ToString()+"\" index=0 color=\""+runic.qualityColorStrings[crystalTypeRequired]+"\"> "+ 1.ToString() + " ("+player.crystals[crystalTypeRequired].ToString()+")";
    }

    public void updateTexts(){
    }
    /// <summary>
    /// A purchaseType of 0 pays in souls and 1 pays one crystal. Any other value leaves r false, so
    /// nothing is bought or opened.
    /// </summary>
    public void onPurchased(int purchaseType = 0){
        bool r = false;
        if (purchaseType == 0){
            r = player.useSoul(soulRequired);
        }
        if (purchaseType == 1){
            r = player.useCrystal(1,crystalTypeRequired);
            updateTexts();
        }
        if (r){
            shopItemPanel.SetActive(true);
            player.numSpoils = spoilQuantity;
            // The coroutine runs on gamemanager, so it belongs to that object rather than to this
            // shop entry.
            gamemanager.StartCoroutine(gamemanager.uncover(shopItemPanel.GetComponentInChildren<itemPanel>(),chestSpoilLevel));
        }
    }

    public void closeShopItemPanel(){
        // Items are cleared before the panel is hidden, so the next purchase starts from an empty
        // panel.
        shopItemPanel.GetComponentInChildren<itemPanel>().removeAllItems();
        shopItemPanel.SetActive(false);
    }
}
