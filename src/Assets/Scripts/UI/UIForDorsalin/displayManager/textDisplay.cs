using UnityEngine;
using TMPro;

public class textDisplay : displayManager
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI description;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The title parameter shadows the field, so this.title refers to the text component.
    /// </summary>
    public override void updateDisplay(string title, string content)
    {
        this.title.text = title;
        description.text = content;
    }

}
