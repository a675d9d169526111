/*
 * JSON-serialisable text records that match the layout of textCNS.json. Each description is
 * identified by its key, and textSet groups the descriptions into named arrays.
 */
using UnityEngine;

[System.Serializable]
public class description{
	public string key, name, simple_description, full_description, favour_description;
}

[System.Serializable]
public class textSet
{
    public description[] runic_descriptions, skills_descriptions, kinds_descriptions,
	node_descriptions, equipment_descriptions, ability_descriptions,
	enemy_descriptions, item_descriptions, rune_entries_descriptions, cards_descriptions;
}
