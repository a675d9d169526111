using UnityEngine;
using UnityEngine.UI;

/*
 * This node is kind of like a subroot node, because it's not a normal rootnode, but it doesn't increase by levels,
 * but rather other derived classes set the value of the node, so it's like a row type.
 */
public class subRootNode : abstractNode
{
    /// <summary>
    /// getAAmount and getXAmount need at least two entries, and unselect needs every entry to be
    /// non-null.
    /// </summary>
    public abstractNode[] descendantNodes;
    /// <summary>
    /// Each child level takes two decimal digits of the packed level, so every child level must
    /// stay below 100.
    /// </summary>
    private int maskMult = 100; // Multiplicitive interval for storing values in level

    public void Start()
    {
        isrootNode = false;
        isSubRootNode = true;
        base.Start();
    }
    public virtual float getAAmount()
    {
        if (descendantNodes[0] == null)
        {
            return 0;
        }
        return descendantNodes[0].buffAmount;
    }
    public virtual float getXAmount()
    {
        if (descendantNodes[1] == null)
        {
            return 0;
        }
        return descendantNodes[1].buffAmount;
    }
    public virtual float getYAmount()
    {
        if (descendantNodes.Length < 3 || descendantNodes[2]==null)
        {
            return 0;
        }
        return descendantNodes[2].buffAmount;
    }
    public override void unselect()
    {
        // Children are unselected first, even when this node itself is not selected.
        foreach (abstractNode node in descendantNodes)
        {
            node.unselect();
        }
        if (selected == true)
        {
            selected = false;
            
            techtreemanager.unSelectNode(this);
            frameSprite.GetComponent<SpriteRenderer>().color = baseColor;
            imageSprite.GetComponent<SpriteRenderer>().color = baseColor;
        }
    }
    public override int getLevel(bool accountForDec = false)
    {
        if (!accountForDec)
        {
            return 0;
        }
        // For example, children at levels 3, 7 and 1 pack to 3 + 700 + 10000 = 10703. A fifth
        // child above level 20 can overflow int.
        int packedLevel = 0;
        int placeValue = 1;
        foreach (abstractNode child in descendantNodes)
        {
            packedLevel += child.getLevel(false) * placeValue;
            placeValue *= maskMult;
        }
        return packedLevel;
    }
    public override void increaseLevelTo(int level)
    {
        // Zero or a negative value leaves every child unchanged.
        if (level <= 0)
        {
            level = 0;
            return;
        }
        foreach (abstractNode child in descendantNodes)
        {
            // Unpacks the getLevel format lowest digits first: 10703 gives the first child 3, the
            // second 7 and the third 1.
            child.increaseLevelTo(level % maskMult);
            level /= maskMult;
            // Once the remaining digits are zero the loop stops, so later children are not passed
            // 0.
            if (level <= 0)
            {
                break;
            }
        }
    }

}
