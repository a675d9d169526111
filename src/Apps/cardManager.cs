/*
 * A card in the player's hand: setItem stores its carddata, takes the runic data and star count
 * when it is a runicCarddata, then fills in the name from the atlas. Hovering doubles the card's
 * scale from 0.18 to 0.36, and doneUsed reports the card to the player before destroying it.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;
using TMPro;

public class cardManager : backpackItem, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IEndDragHandler
{
    public TextMeshProUGUI cardName;
    public runicsAtlas atlas;
    public runicData runicItemInfo;
    public carddata carddata;
    public cardType type;
    public int stars;
    public int cost;
    public playerManager player;

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }
    
    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(0.36f, 0.36f, 1);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(0.18f, 0.18f, 1);
    }

    /// <summary>
    /// Looks the name up by runicID in atlas.runicTextAtlas, so atlas must be set before setItem;
    /// other card types keep their current text.
    /// </summary>
    public override void resetItemInfo()
    {
        if (type == cardType.runicCard)
        {
            cardName.text = ((description)atlas.runicTextAtlas[runicItemInfo.runicID]).name;
        }
    }

    public override void setItem(carddata data)
    {
        this.carddata = data;
        if (data is runicCarddata)
        {
            runicItemInfo = ((runicCarddata)data).runicdata;
            stars = ((runicCarddata)data).stars;
            type = cardType.runicCard;
        }
        resetItemInfo();
    }

    public void doneUsed()
    {
        player.onUseCard(this);
        Destroy(gameObject);
    }
}
