/*
 * A tech tree node with level, price and buff state that subclasses fill in. Start loads its text
 * from the atlas by nodeID and shows the node hidden or highlighted. Mouse hover and clicks toggle
 * selection through techtreeManager. upgrade charges the player, raises the level (which grows
 * prices), re-selects the node and saves. The virtual calculation hooks return their input or 0
 * unless a subclass folds in its buff.
 */
using UnityEngine;

public class abstractNode : MonoBehaviour
{
    public bool selected = false;
    public bool hovered = false;
    public Vector3 generatePlace = new Vector3(0, 0, 0);
    
    public iconHolder nodeIconHolder;
    public GameObject nodeIcon;
    /// <summary>
    /// Nexts holds the following nodes, which lighten walks. prevNodes holds the nodes checked by
    /// unlocked. connects holds the link visuals.
    /// </summary>
    public abstractNode[] Nexts;
    public GameObject[] connects;
    public abstractNode[] prevNodes;
    public int level = 0;
    public int maxLevel;
    public float soulPrice = 0;
    public float levelUpAdder = 0;
    public float timeFlaskPrice = 0;
    public float levelUpFlaskAdder = 0;
    public float enemyShardPrice = 0;
    public float[] minesPrice = new float[5];
    public float levelUpMult = 1.2f;
    public float levelUpFlaskMult = 1.2f;
    public string nodeID = "";
    public techtreeManager techtreemanager;
    public string nodeName;
    public string simple_des;
    public string full_des;
    public string favour_des;


    /// <summary>
    /// Subclasses reset this to 0 in their Start before any purchase.
    /// </summary>
    public float buffAmount = -1f;
    public Color baseColor = Color.white;
    public bool isrootNode = true;

    public SpriteRenderer frameSprite;
    public SpriteRenderer imageSprite;
    public runicsAtlas atlas;

    public bool isHidden = false;
    public bool isPercentage = false;
    public bool isBoolean = false;
    public bool isSubRootNode = false;

    public string buffSign = "+ ";
    public void Awake()
    {
        // The node needs child objects at "visible" and "visible/image" for its sprites.
        frameSprite = transform.Find("visible").gameObject.GetComponent<SpriteRenderer>();
        if (frameSprite == null)
        {
            print("warning: frame sprite is null on" + this.name);
        }
        imageSprite = transform.Find("visible/image").gameObject.GetComponent<SpriteRenderer>();
        techtreemanager = GetComponentInParent<techtreeManager>();
    }
    // Start is called before the first frame update
    public void Start()
    {
        unlocked();
        atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();

        // Subclasses set nodeID before calling base.Start, because this lookup needs it.
        simple_des = ((description)(atlas.nodeTextAtlas[nodeID])).simple_description;
        nodeName = ((description)(atlas.nodeTextAtlas[nodeID])).name;
        full_des = ((description)(atlas.nodeTextAtlas[nodeID])).full_description;
        favour_des = ((description)(atlas.nodeTextAtlas[nodeID])).favour_description;


        if (isHidden)
        {
            // Alpha 0 makes a hidden node invisible, and its connections are turned off.
            setSpritesColor(new Color(255, 255, 255, 0));
            foreach (GameObject conn in connects)
            {
                conn.SetActive(false);
            }
        }

        if (isrootNode || (isSubRootNode && unlocked()))
        {
            lighten();
        }

    }

    // Update is called once per frame
    protected void Update()
    {
        if (hovered)
        {
            // Releasing either mouse button over the node toggles it.
            if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0))
            {
                selectOrUnselect();
            }
        }
    }

    public virtual void upgrade()
    {
        // Buying only needs the player to afford the price. canBeUpgraded also checks maxLevel and
        // unlocked.
        if (!techtreemanager.player.canAfford(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice)){
            return;
        }
        techtreemanager.player.purchase(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice);
        increaseLevel();
        techtreemanager.selectNode(this);
        // Data is saved after every purchase.
        techtreemanager.player.savePlayerData();
    }

    public virtual void increaseLevel()
    {
        level++;
        // The adder is applied before the multiplier: with the defaults, souls of 100 plus an
        // adder of 5 give 126. Mine prices are only multiplied, so a mine price of 0 stays 0.
        soulPrice += levelUpAdder;
        soulPrice *= levelUpMult;
        timeFlaskPrice += levelUpFlaskAdder;
        timeFlaskPrice *= levelUpFlaskMult;
        for (int i = 0; i < minesPrice.Length; i++)
        {
            minesPrice[i] *= levelUpMult;
        }
        lighten();
    }

    /// <summary>
    /// Replays increaseLevel without charging, so prices and buffs match a node bought level by
    /// level. A target at or below the current level does nothing.
    /// </summary>
    public virtual void increaseLevelTo(int level)
    {
        if (level < 0)
        {
            level = 0;
        }
        while (this.level < level) {
            increaseLevel();
        }
    }

    public virtual void selectOrUnselect()
    {
        // The old state is kept because the loop below clears it. This leaves at most one node
        // selected and makes a click on the selected node deselect it.
        bool isSelected = selected;
        foreach (abstractNode node in techtreemanager.allNodes)
        {
            if (node.selected)
            {
                node.unselect();
            }
        }

        if (!isSelected)
        {
            select();
        }
        else
        {
            unselect();
        }
    }
    
    public void setSpritesColor(Color color)
    {
        frameSprite.GetComponent<SpriteRenderer>().color = color;
        imageSprite.GetComponent<SpriteRenderer>().color = color;
        // Also tints any sprites nested under the image.
        foreach (SpriteRenderer renderer in imageSprite.GetComponentsInChildren<SpriteRenderer>())
        {
            renderer.color = color;
        }
    }

    public virtual void unselect()
    {
        if (selected)
        {
            selected = false;
            techtreemanager.unSelectNode(this);
            setSpritesColor(baseColor);
        }
    }

    public void unhidden()
    {
        isHidden = false;
        foreach (GameObject conn in connects)
        {
            conn.SetActive(true);
        }
    }

    /// <summary>
    /// Marks the node as reached with yellow and sets baseColor so hover-out and unselect return to
    /// yellow. It then repeats on following sub-root nodes, chaining through them.
    /// </summary>
    public void lighten()
    {
        unhidden();

        baseColor = Color.yellow;
        setSpritesColor(Color.yellow);
        foreach (GameObject g in connects)
        {
            g.GetComponentInChildren<SpriteRenderer>().color = Color.yellow;
        }
        foreach (abstractNode Next in Nexts)
        {
            if (Next.isSubRootNode)
            {
                Next.lighten();
            }
        }
    }
    
    /// <summary>
    /// Selecting a hidden node reveals its connections.
    /// </summary>
    public virtual void select()
    {
        if (isHidden)
        {
            unhidden();
        }
        
        selected = true;
        techtreemanager.selectNode(this);

        setSpritesColor(Color.red);
    }

    public void OnMouseEnter()
    {

        hovered = true;
    }

    public void OnMouseOver()
    {
        hovered = true;

        // Hover tinting skips selected and hidden nodes so their colours stay.
        if (!selected && !isHidden)
        {
            frameSprite.GetComponent<SpriteRenderer>().color = Color.grey;
        }
    }

    public void OnMouseExit()
    {
        hovered = false;

        if (!selected && !isHidden)
        {
            frameSprite.GetComponent<SpriteRenderer>().color = baseColor;
        }
    }

    public bool canBeUpgraded()
    {
        
        if (!techtreemanager.player.canAfford(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice) || level >= maxLevel || !unlocked())
        {
            
            return false;
        }
        return true;
    }

    public bool playerCanAffordSoul()
    {
        return techtreemanager.player.canAffordSoul(soulPrice);
    }

    /// <summary>
    /// Mine types outside 0..4 count as unaffordable.
    /// </summary>
    public bool playerCanAffordMine(int mineType)
    {
        if (mineType > 4 || mineType < 0)
        {
            return false;
        }

        return techtreemanager.player.canAffordMine(minesPrice[mineType], mineType);
    }

    public bool playerCanAffordFlask()
    {
        return techtreemanager.player.canAffordTimeFlask(timeFlaskPrice);
    }

    public bool playerCanAffordShard()
    {
        return techtreemanager.player.canAffordEnemyShard(enemyShardPrice);
    }


    /// <summary>
    /// A previous node passes if it is a root, an unlocked sub-root, or owned at level 1 or more.
    /// The node is unlocked only when every previous node passes, so an empty prevNodes means
    /// unlocked.
    /// </summary>
    public bool unlocked(bool doubleCall = false)
    {
        bool unlocked = true;
        foreach (abstractNode prev in prevNodes)
        {
            if (!prev.isrootNode)
            {
                if (!prev.isSubRootNode || !prev.unlocked(false))
                {
                    if (prev.level < 1)
                    {
                        unlocked = false;
                    }
                }
            }
        }

        return unlocked;
    }

    /// <summary>
    /// From here on, each hook returns its input or 0 unchanged. Subclasses override one to apply
    /// their buff.
    /// </summary>
    public virtual float calculateStartingCash(float startingCash)
    {
        return startingCash;
    }

    public virtual float[] calcBonusStats(float[] bonusStats)
    {
        return bonusStats;
    }

    public virtual float[] calcStatsMult(float[] statsMult)
    {
        return statsMult;
    }

    public virtual int getBonusWSLevel()
    {
        return 0;
    }

    public virtual int getMiningAbility()
    {
        return 0;
    }

    public virtual float calculateMiningEfficiency(float efficiency)
    {
        return efficiency;
    }

    public virtual float calculateSpoilsRate(float rate)
    {
        return rate;
    }

    public virtual int calculateSpoilsLevel(int level)
    {
        return level;
    }

    public virtual float calculateRunicUpgradeHaste(float haste)
    {
        return haste;
    }

    public virtual float calcReadAbility(float readAbility)
    {
        return readAbility;
    }

    public virtual int getExtraSlots()
    {
        return 0;
    }

    public virtual int getSpecRowsBonus()
    {
        return 0;
    }

    public virtual int calcRuneLevelBase(int runeLevelBase)
    {
        return runeLevelBase;
    }

    public virtual float calcTickSpeed(float speed)
    {
        return speed;
    }

    public virtual int getLevel(bool accountForDec = false)
    {
        return level;
    }

    
}
