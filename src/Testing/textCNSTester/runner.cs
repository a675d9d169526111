/*
 * Test helper for the description JSON. WriteData serialises a textSet holding two runic
 * descriptions that have only names set, and overwrites textCNS.json in the streaming assets
 * folder. ReadData reads that file back, prints it and returns it.
 */
using UnityEngine;
using System.IO;
public class runner : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void WriteData(){

		textSet t = new textSet();

		description d1 = new description();
		description d2 = new description();
		d1.name = "Crescent";
		d2.name = "Vanguard";
		description[] descriptionArray = {d1,d2};
		t.runic_descriptions = descriptionArray;

		string json = JsonUtility.ToJson(t);
		using (StreamWriter writer = new StreamWriter(Application.streamingAssetsPath+"/textCNS.json" )){
            writer.WriteLine(json);
            writer.Close();
            writer.Dispose();}

    }

    public string ReadData(){
        string json;
        // File.OpenText throws if the file does not exist yet.
        using (StreamReader reader = File.OpenText(Application.streamingAssetsPath+"/textCNS.json")){
            json = reader.ReadToEnd();
            reader.Close();
        }
        print(json);
        return json;
    }
}
