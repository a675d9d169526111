/*
 * Fills a node detail panel from an abstractNode: name, descriptions, level, buff value, image,
 * upgrade button state and a row of price indicators. Each updateDisplay call rebuilds the whole
 * panel, first destroying the extra price indicators it cloned on the previous call. It also
 * stores the node in selectedNode, so upgradeSelectedNode acts on the node shown last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class nodeDisplayManager : displayManager
{
    public Image nodeImage;
    public TextMeshProUGUI nodeName;
    public TextMeshProUGUI nodeSimpleDes;
    public TextMeshProUGUI nodeFullDes;
    public TextMeshProUGUI nodeBuff;
    public TextMeshProUGUI nodeLevel;
    public Button UpgradeButton;
    public abstractNode selectedNode;
    public GameObject priceIndicator;
    public GameObject extraPriceIndicatorHolder;
    /// <summary>
    /// Clones of priceIndicator made for mine, flask and shard costs; this panel owns them and
    /// destroys them at the start of every updateDisplay call.
    /// </summary>
    public List<GameObject> extraPriceIndicators;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void updateDisplay(abstractNode n)
    {
        // Destroy the previous node's cost clones first, otherwise each call would stack another
        // row on the old ones; this also leaves none behind when the new node is at max level.
        foreach(GameObject indicator in extraPriceIndicators){
            GameObject.Destroy(indicator.gameObject);
        }
        extraPriceIndicators.Clear();
        selectedNode = n;
        nodeName.text = n.nodeName;
        nodeSimpleDes.text = n.simple_des;
        nodeFullDes.text = n.full_des;
        // Example: level 2 of max 5 shows "L 2 / 5".
        nodeLevel.text = "L " + n.level.ToString() + " / " + n.maxLevel.ToString();
        // Boolean nodes show only a red cross when buffAmount is 0, or a green check otherwise;
        // for other nodes a buffAmount of -1 means no buff text at all.
        if (n.isBoolean)
        {
            if (n.buffAmount == 0)
            {
                nodeBuff.text = "<sprite=\"cross\" index=0 color=\"#FF0000\">";
            }
            else if (n.buffAmount != 0)
            {
                nodeBuff.text = "<sprite=\"check\" index=0 color=\"#00FF31\">";
            }
        }
        else if (n.buffAmount != -1)
        {
            nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount, true, false, true);
            // Percentage buffs are stored as fractions, so 0.15 is scaled to 15 before formatting
            // and then gets a trailing %, after the buffSign.
            if (n.isPercentage)
            {
                nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount * 100, true, true, true);
                nodeBuff.text += "%";
            }else{
                nodeBuff.text = n.buffSign + utils.floatToStr(n.buffAmount, true, false, true);
            }
        }
        else
        {
            nodeBuff.text = "";
        }
        nodeImage.sprite = n.imageSprite.sprite;
        UpgradeButton.interactable = n.canBeUpgraded();
        // Below max level the soul price always sits in the base indicator, and each other
        // currency with a non-zero price gets its own clone; white means affordable, red means
        // not.
        if(n.level < n.maxLevel){
            priceIndicator.SetActive(true);
            priceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"soul\" index=0>";
            priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.soulPrice, true, true, true);
            if (n.playerCanAffordSoul()){
                priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
            } else {
                priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
            }
            // Zero entries are skipped, and index mineType maps to sprite mine(mineType+1) and
            // qualityColorStrings[mineType]; minesPrice {0, 5} yields one clone showing mine2 in
            // the second quality colour.
            for (int mineType = 0; mineType < n.minesPrice.Length; mineType ++){
                if (n.minesPrice[mineType] != 0){
                    // The clone is made after priceIndicator was activated, so it starts active
                    // and already has the PriceIcon and Price children that are overwritten below.
                    GameObject minePriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                    minePriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"mine" + (mineType + 1).ToString() +"\" index=0 color=\"" + runic.qualityColorStrings[mineType] + "\">";
                    minePriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.minesPrice[mineType], true, true, true);
                    extraPriceIndicators.Add(minePriceIndicator);
                    if (n.playerCanAffordMine(mineType)){
                        minePriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                    } else {
                        minePriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                    }
                }
            }
            if (n.timeFlaskPrice!= 0){
                GameObject flaskPriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                flaskPriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"timeFlask\" index=0>";
                flaskPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.timeFlaskPrice, true, true, true);
                extraPriceIndicators.Add(flaskPriceIndicator);
                if (n.playerCanAffordFlask()){
                    flaskPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                } else {
                    flaskPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }
            if (n.enemyShardPrice != 0){
                GameObject shardPriceIndicator = Instantiate(priceIndicator, extraPriceIndicatorHolder.transform);
                shardPriceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"enemyShards\" index=0>";
                shardPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(n.enemyShardPrice, true, true, true);
                extraPriceIndicators.Add(shardPriceIndicator);
                if (n.playerCanAffordShard()){
                    shardPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                } else {
                    shardPriceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }
            // The label follows unlocked(false), while the button's interactivity was set from
            // canBeUpgraded above.
            if (n.unlocked(false)){
                UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "UPGRADE";        
            } else {
                UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "LOCKED";
            }
        } else {
            // At max level the base indicator is hidden, and no clones remain because they were
            // destroyed at the top.
            priceIndicator.SetActive(false);
            UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = "MAX";
        }
    }
    public void upgradeSelectedNode()
    {
        // selectedNode is only set by updateDisplay, so upgrading before any node was shown just
        // logs.
        if (selectedNode == null)
        {
            Debug.Log("Error: why selected node is null?");
        }
        else
        {
            selectedNode.upgrade();
        }
    }
}
