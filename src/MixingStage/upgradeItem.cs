using TMPro;
using UnityEngine;

// one line of the in-game workshop: a stat and a price per level, bought with the player's cash
public class upgradeItem : MonoBehaviour
{
    public float[] stats = new float[0];
    public float[] prices = new float[0];
    public int level;
    public TextMeshProUGUI info;
    public abstractNode bonusNode;      // the tech tree's workshop node whose levels this line starts with

    public void setStat(float[] values)
    {
        stats = values;
        showInfo();
    }

    public void setPrice(float[] values)
    {
        prices = values;
        showInfo();
    }

    public float getStat()
    {
        return level > 0 ? stats[level - 1] : 0;
    }

    public void onGameStart()
    {
        level = bonusNode != null ? Mathf.Min(bonusNode.getBonusWSLevel(), stats.Length) : 0;
        showInfo();
    }

    public void upgrade()
    {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        if (level < prices.Length && level < stats.Length && player.useCash(prices[level]))
        {
            level++;
            showInfo();
            player.updateRunicStats();
        }
    }

    // its name, the stat it gives now and the price of the next level
    void showInfo()
    {
        info.text = name + " +" + getStat() + "%" + (level < prices.Length ? "  $ " + prices[level] : "  MAX");
    }
}
