/*
 * Shows one rune in a detail panel and routes the panel's put back, shatter and upgrade actions to
 * it. The rune is either a placed rune component or a runeData item. Each updateDisplay overload
 * stores one and nulls the other, so the action methods act on whichever was shown last, and
 * upgrade redraws the panel afterwards.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class runeDisplayManager : displayManager
{
    /// <summary>
    /// At most one of these two is non-null; the updateDisplay overloads and loseSelected keep it
    /// that way.
    /// </summary>
    public rune selectedRune;
    public runeData selectedRuneData;
    // Use this for initialization
    public Image runeSprite;
    public TextMeshProUGUI title;
    public TextMeshProUGUI statsDisplay;
    public Button putbackButton;
    public TextMeshProUGUI shatterGainDisplay;
    public Button upgradeButton;
    public TextMeshProUGUI upgradeCostDisplay;
    public itemPanel runeDisplayPanel;
    public uiManager uimanager;
    public playerManager player;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateDisplay(rune r)
    {
        selectedRune = r;
        selectedRuneData = null;
        runeSprite.sprite = r.runedata.getRuneSprite();
        runeSprite.color = r.runedata.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runedata.runeSpoilID]).name;
        statsDisplay.text = r.runedata.parseRuneDescription(8);
        putbackButton.interactable = true;

        // Affordability sets both the upgrade button's interactivity and the red tint of the cost
        // text and icon.
        bool canAfford = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canAfford;
        if (canAfford)
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.white;
        }
        else
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.red;
        }
        // Previews the gain with the same 0.8 factor that shatterSelectedRune passes to shatter.
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + " + utils.floatToStr(r.calcShatterGain(0.8f), true, true, false);
    }

    public void updateDisplay(runeData r)
    {
        selectedRuneData = r;
        selectedRune = null;
        runeSprite.sprite = r.getRuneSprite();
        runeSprite.color = r.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runeSpoilID]).name;
        statsDisplay.text = r.parseRuneDescription(8);
        // Only a placed rune can be put back, so this overload disables the button.
        putbackButton.interactable = false;

        bool canAfford = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canAfford;
        if (canAfford)
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.white;
        }
        else
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true);
            upgradeCostDisplay.color = Color.red;
        }
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + " + utils.floatToStr(r.calcShatterGain(0.8f), true, true, false);
    }

    public void loseSelected()
    {
        selectedRune = null;
        selectedRuneData = null;
    }

    public void putBack()
    {
        if (selectedRune != null)
        {
            selectedRune.putBack();
        }
    }

    public void shatterSelectedRune()
    {
        if (selectedRune != null)
        {
            selectedRune.shatter(0.8f);
        }
        else if (selectedRuneData != null)
        {
            selectedRuneData.shatter(0.8f);
        }
    }

    public void upgradeSelectedRune()
    {
        if (selectedRune != null)
        {
            selectedRune.upgrade();
            // updateDisplay(rune) nulls selectedRuneData, so after this branch the check below is
            // false and only one upgrade happens per call.
            updateDisplay(selectedRune);
        }
        if(selectedRuneData != null){
            selectedRuneData.upgrade();
            updateDisplay(selectedRuneData);
        }
    }
}
