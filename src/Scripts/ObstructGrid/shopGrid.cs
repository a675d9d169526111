/*
 * Turns a board cell into a shop slot that shows one runic for sale and sells it when the player
 * drags it away. refreshSlot picks a runic, at random by tier when none is given, and setItem
 * clones it onto the slot and prices it. Dragging the item off calls the overridden loseObject,
 * which runs purchase and refuses the move unless the tutorial, cash and acquire checks all pass.
 */
using UnityEngine;
using TMPro;
using System;

public class shopGrid : baseGrid
{
    public runic inSlotItem;
    public runicsAtlas theAtlas;
    public int price;
    public TextMeshProUGUI priceText;
    /// <summary>
    /// Template runic whose fields setItem rewrites before each clone.
    /// </summary>
    public runic runic;

    private void Awake()
    {
        // Both flags are set before base.Awake and base.Start run, so the slot skips baseGrid's
        // green tint, grid effects, population changes and kinds recount.
        isShopGrid = true;
        isValidGrid = false;
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        // This private Awake hides baseGrid.Awake, so the player lookup happens only through this
        // explicit call.
        base.Awake();
    }
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void setItem(runicData item)
    {
        if (inSlotItem != null)//remove instantiated runic
        {
            Destroy(inSlotItem.gameObject);
        }
        // Clearing placedObject first stops acceptObject from evicting the old item through
        // loseObject, which here would run purchase.
        placedObject = null;//remove references to it
        // The template is edited before Instantiate so the clone carries the new runicID and shop
        // flag.
        runic.runicID = item.runicID;
        runic.inShopOrLibrary = true;
        // A z of -0.2 keeps the item just in front of cells built at -0.1.
        inSlotItem = Instantiate(runic, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity);
        inSlotItem.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
        acceptObject(inSlotItem);
        price = utils.calculatePrice(item.tier);
        priceText.text = "$ " + price.ToString();
    }
    private void resetItemInfo()
    {
        if (inSlotItem != null)
        {
            price = utils.calculatePrice(inSlotItem.tier);
            priceText.text = "$ " + price.ToString();
        }

    }
    public void refreshSlot(runicData r = null)
    {
        if (r == null)
        {

            // Both bounds are ints, so the roll is a whole number from 0 to 99.
            float tierDecision = UnityEngine.Random.Range(0, 100);
            int tierSelected = decideTier(tierDecision, playermanager.drawChance);
            // decideTier returns more than 5 only when drawChance has more than five entries.
            if (tierSelected > 5)
            {
                Debug.LogError("error: has tier > 5");
                return;
            }
            // Tier 1 is stored at index 0 of runicLibraryByTier.
            int tieredRunicCount = theAtlas.runicLibraryByTier[tierSelected - 1].Count;
            int runicIndexChosen = UnityEngine.Random.Range(0, tieredRunicCount);
            setItem(theAtlas.runicLibraryByTier[tierSelected - 1][runicIndexChosen]);
            return;
        }
        setItem(r);

    }
    /// <summary>
    /// based on a percentage from 0-100 and a chance rate, will use probabailty to decide a tier.
    /// </summary>
    /// <param name="tierDecision"></param>
    /// <param name="chances"></param>
    /// <returns></returns>
    public int decideTier(float tierDecision, float[] chances)
    {
        // Walks the chances as consecutive bands. With chances {50, 30, 15, 4, 1}, a roll of 85
        // passes 50 (leaving 35), passes 30 (leaving 5) and lands in tier 3. A roll beyond the
        // total falls through to tier 5.
        for (int i = 0; i < chances.Length; i++)
        {
            if (tierDecision < chances[i])
            {
                return i + 1;
            }
            else
            {
                tierDecision -= chances[i];
            }
        }
        return 5;
    }
    public bool purchase()
    {
        // While the tutorial runs, a purchase is allowed only for the runic each listed state
        // expects, and any other case is refused; a match advances the narrative before the cash
        // check.
        if (!playermanager.doneTutorial)
        {
            if (playermanager.tutorialState == 15 && ((runic)placedObject).runicID == "Vanguard")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 16 && ((runic)placedObject).runicID == "FrostElemental")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 20 && ((runic)placedObject).runicID == "Hunter")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 25 && ((runic)placedObject).runicID == "Vanguard")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 32 && ((runic)placedObject).runicID == "Skeleton Archer")
            {
                playermanager.narrativeStep();
            }
            else if(playermanager.tutorialState == 37  && ((runic)placedObject).runicID =="Engineer")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 46 && ((runic)placedObject).runicID=="Lightning Elemental")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 60 && (((runic)placedObject).runicID=="TidalCaller"|| ((runic)placedObject).runicID == "Serpant"))
            {
                playermanager.narrativeStep();
            }
            else
                return false;
        }
        // Both checks run before acquiring, so a refused purchase changes neither cash nor
        // ownership.
        if (playermanager.canUseCash(price) && playermanager.checkCanAcquire(inSlotItem))
        {
            playermanager.acquireRunic(inSlotItem);
            playermanager.useCash(price);
            // The price text shows -- once sold; setItem writes a new price.
            priceText.text = "--";
            return true;
        }
        return false;//if bad reqs, we can't purchase.

    }
    public override bool loseObject(placeableObject po)
    {
        
        //check purchase conditions
        if (!purchase())
            return false;//purchaase invalid, not possible, force object back

        // Dropping both references means the next setItem will not destroy the runic just bought.
        // The base loseObject is not called; on this invalid cell it would only clear
        // placedObject.
        if (po.Equals(placedObject))
        {
           
            placedObject = null;
            inSlotItem = null;
        }
        return true;//if all is well, we can remove the child.
    }

}
