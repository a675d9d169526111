/*
 * One shop offer: shows a randomly chosen runic with a price based on its tier. It sells the runic
 * for cash only if the player can pay and is allowed to acquire it.
 */
using UnityEngine;
using TMPro;

public class shopSlot : MonoBehaviour
{
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemPrice;
    public iconHolder iconholder;
    public runicData inSlotItem;
    public runicsAtlas theAtlas;
    public playerManager playermanager;
    public int price;
    // Start is called before the first frame update
    void Start()
    {
        // The player manager is found by object name, so Start must have run before purchase is
        // called.
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void resetItemInfo()
    {
        // With no item in the slot, the labels and icon keep their previous contents.
        if (inSlotItem != null){
            itemName.text = inSlotItem.runicID;
            price = utils.calculatePrice(inSlotItem.tier);
            itemPrice.text = "$ " + price.ToString();
            iconholder.generateIcon(inSlotItem);
        }
        
    }

    public void setItem(runicData item){
        inSlotItem = item;
        resetItemInfo();
    }

    public void refreshSlot(){
        // Random.Range with ints excludes its upper bound, so every library entry is equally
        // likely. The library must not be empty.
        int randomInt = Random.Range(0,theAtlas.library.Count);
        setItem(theAtlas.library[randomInt]);
    }

    public void purchase(){
        // Cash is taken only after acquireRunic succeeds, and the slot then stays hidden until the
        // next refresh.
        if (playermanager.canUseCash(price)){
            if (playermanager.checkCanAcquire(inSlotItem.runicID)){
                playermanager.acquireRunic(inSlotItem.runicID);
                playermanager.useCash(price);
                this.gameObject.SetActive(false);
            }
        }
    }
}
