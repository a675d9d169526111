/*
 * Builds card objects under cardHolder: generateCard instantiates the card prefab, gives it the
 * atlas before setItem reads it, sets the player, and for runic cards creates a DragCardCommand
 * linking the card to the runic prefab.
 */
using TMPro;
using UnityEngine;

public class cardPanelManager : MonoBehaviour
{
    public GameObject cardHolder;
    public GameObject card;
    public runicsAtlas theAtlas;
    public GameObject runic;
    public playerManager player;
    
    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject generateCard(carddata cd)
    {
        GameObject spawn = Instantiate(card, cardHolder.transform);
        spawn.GetComponent<cardManager>().atlas = theAtlas;
        spawn.GetComponent<cardManager>().setItem(cd);
        spawn.GetComponent<cardManager>().player = player;
        if (cd is runicCarddata)
        {
            new DragCardCommand(spawn, this.runic, cardHolder, 0, () => {}, true);
        }
        return spawn;
    }
}

/// <summary>
/// Base card data holding only a cost, which is 0 by default.
/// </summary>
public class carddata
{
    public int cost;
    public carddata(int cost = 0)
    {
        this.cost = cost;
    }
}

public class cardgroup : group<carddata> 
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    

    
}
