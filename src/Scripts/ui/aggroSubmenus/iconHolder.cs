/*
 * Keeps at most one icon under this object and destroys the previous one before each new icon is
 * made, either by the given visible or from the UIResources/icon prefab showing the given sprite.
 */
using UnityEngine;

public class iconHolder : MonoBehaviour
{
    public GameObject icon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject generateIcon(visible v)
    {
        if(icon != null)
        {
            Destroy(icon);
        }
        // The visible builds the icon and parents it itself.
        icon = v.getIcon(transform.position, transform);
        return icon;
    }
    public void generateIcon(Sprite s)
    {
        if (icon != null)
        {
            Destroy(icon);
        }
        GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;
        icon = Instantiate(iconPrefab, transform.position, Quaternion.identity);
        icon.transform.SetParent(gameObject.transform, false);
        icon.GetComponent<iconManager>().icon.sprite = s;
    }
}
