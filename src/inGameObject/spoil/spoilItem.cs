/*
 * Backpack entry holding one spoilData: setItem stores it and has holder generate the icon, and
 * getSpoilSprite loads spoilImages/<spoilID> on first use.
 */
using UnityEngine;

public class spoilItem : backpackItem
{
    public bool interactable;

    public spoilData spoilData;

    public Sprite spoilItemImage;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void collect()
    {
    }

    public Sprite getSpoilSprite()
    {
        // The sprite is cached, so later spoilData changes keep the first one.
        if (spoilItemImage == null)
        {
            spoilItemImage = Resources.Load("spoilImages/" + spoilData.spoilID, typeof(Sprite)) as Sprite;
        }
        return spoilItemImage;
    }

    public override void setItem(spoilData data)
    {
        this.spoilData = data;
        resetItemInfo();
    }

    private void resetItemInfo()
    {
        holder.generateIcon(this.spoilData);
    }
}
