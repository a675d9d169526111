using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class uiManager : MonoBehaviour
{
    public Toggle abilitySwitch;
    public Toggle kindSwitch;
    public Toggle bpSwitch;
    public Toggle wsSwitch;
    public bool IGWSActivated;
    public bool bpActivated;
    public GameObject enemyInfoPanel;
    public GameObject runeUI;
    public GameObject techTreeUI;
    public itemPanel ownedRunesDisplayPanel;
    public runic selectedRunic;

    public void activateCall(bool p1) { throw new System.NotImplementedException(); }
    public void backToMenu(playerManager p) { throw new System.NotImplementedException(); }
    public void backpackActivate() { throw new System.NotImplementedException(); }
    public void closeAllRightPanels() { throw new System.NotImplementedException(); }
    public void disableRunePage() { throw new System.NotImplementedException(); }
    public void disableShopPanel() { throw new System.NotImplementedException(); }
    public void disableTechTree() { throw new System.NotImplementedException(); }
    public void enableRunePage(playerManager p) { throw new System.NotImplementedException(); }
    public void enableShopPanel() { throw new System.NotImplementedException(); }
    public void enableTechTree() { throw new System.NotImplementedException(); }
    public void enemyPanelActivate() { throw new System.NotImplementedException(); }
    public void flickerCraftText(playerManager p) { throw new System.NotImplementedException(); }
    public void flickerPriceText() { throw new System.NotImplementedException(); }
    public void inGameWSActivate() { throw new System.NotImplementedException(); }
    public void keepUpdateSpoils(playerManager p, TextMeshProUGUI counter, Button continueButton) { throw new System.NotImplementedException(); }
    public void onFLongHold(float p1, float longPressSecs) { throw new System.NotImplementedException(); }
    public void onGameEnd(playerManager p, int endType) { throw new System.NotImplementedException(); }
    public void onGameStart(playerManager p) { throw new System.NotImplementedException(); }
    public void onMenuDifficultyModified(int difficulty) { throw new System.NotImplementedException(); }
    public void onPlayerReinitialized(playerManager p) { throw new System.NotImplementedException(); }
    public void runicPanelActivate() { throw new System.NotImplementedException(); }
    public void selectRune(rune r) { throw new System.NotImplementedException(); }
    public void unselectRune(rune r) { throw new System.NotImplementedException(); }
    public void selectRuneData(runeData rd) { throw new System.NotImplementedException(); }
    public void unselectRuneData(runeData rd) { throw new System.NotImplementedException(); }
    public void setNarrative(string text, float flickerTime, bool flicker = false) { throw new System.NotImplementedException(); }
    public void tutorialStateUpdate(int state) { throw new System.NotImplementedException(); }
    public void updataPlayerXPandLevel(playerManager p) { throw new System.NotImplementedException(); }
    public void updateAbilityDisplayer(List<abstractAbility> abilities) { throw new System.NotImplementedException(); }
    public void updateAllInfo(playerManager p) { throw new System.NotImplementedException(); }
    public void updateCardGroupsCounts(playerManager p) { throw new System.NotImplementedException(); }
    public void updateCashInfo(float cash) { throw new System.NotImplementedException(); }
    public void updateCraftAvaliable(playerManager p) { throw new System.NotImplementedException(); }
    public void updateEnemyFragmentInfo(float shards) { throw new System.NotImplementedException(); }
    public void updateGameSpeedDisplay(int speed) { throw new System.NotImplementedException(); }
    public void updateKindsDisplayer(List<abstractKind> kinds) { throw new System.NotImplementedException(); }
    public void updateMDPSInfo(float maxDPS) { throw new System.NotImplementedException(); }
    public void updateMinesInfo(float[] mines) { throw new System.NotImplementedException(); }
    public void updatePopulationInfo(playerManager p) { throw new System.NotImplementedException(); }
    public void updateRefreshPriceInfo(playerManager p) { throw new System.NotImplementedException(); }
    public void updateRuneBuffDisplay(runePageBuffs buffs) { throw new System.NotImplementedException(); }
    public void updateRuneEnergyInfo(float energy) { throw new System.NotImplementedException(); }
    public void updateScoreInfo(float score) { throw new System.NotImplementedException(); }
    public void updateSoulInfo(float soul) { throw new System.NotImplementedException(); }
    public void updateSpoilsInfo(playerManager p) { throw new System.NotImplementedException(); }
    public void updateStars(int stars, int index) { throw new System.NotImplementedException(); }
    public void updateTimeFlaskInfo(playerManager p) { throw new System.NotImplementedException(); }
    public void updateTimeFlaskInfo(float timeFlask) { throw new System.NotImplementedException(); }
}
