/*
 * Holds the four workshop upgrade items and fills their price and stat tables from the
 * upgrades.xlsx sheet the first time Start runs. The sheet is read row by row: a row naming
 * Attack, Attack Speed, Health or Armor selects the upgrade item at index 0 to 3, and the Stat or
 * Price rows after it pass their numbers to that item. The getUpgraded methods turn each item's
 * current stat into a multiplier, so upgradeItems must hold at least four items in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Excel;
using System.Data;
using System.IO;
using System.Linq;
using Random = UnityEngine.Random;

public class inGameWorkShop: MonoBehaviour
{
    /// <summary>
    /// Empty when the current row carries no values to store, otherwise "Stat" or "Price".
    /// </summary>
    public string dumpmode = "";
    /// <summary>
    /// Values parsed from the current row; it is replaced with a fresh list after every row.
    /// </summary>
    private List<float> dumpArray = new List<float>();
    public upgradeItem[] upgradeItems;
    /// <summary>
    /// Upgrade item chosen by the latest section header row; it stays null until the first header
    /// appears.
    /// </summary>
    public upgradeItem dumpingItem;
    /// <summary>
    /// Guards initializeWS so the sheet is applied only once, however often it is called.
    /// </summary>
    bool initialized;

    // Start is called before the first frame update
    void Start()
    {
        initializeWS();
    }
    public void onGameStart()
    {
        foreach(upgradeItem u in upgradeItems)
        {
            u.onGameStart();
        }
    }
    public float getUpgradedAttack()
    {
        // Treats the item's stat as a percentage added on top of 1.
        return 1 + upgradeItems[0].getStat() / 100;
    }
    public float getUpgradedAttackSpeed()
    {
        return 1 + upgradeItems[1].getStat() / 100;
    }
    public float getUpgradedHealth()
    {
        return 1 + upgradeItems[2].getStat() / 100;
    }
    public float getUpgradedArmor()
    {
        return 1 + upgradeItems[3].getStat() / 100;
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Reads the first sheet of an xlsx file under Assets/Datas/, skips row 0 and returns one list
    /// of cell strings for each remaining row. Empty cells are dropped, so later cells shift left
    /// and an all-empty row yields an empty list.
    /// </summary>
    public List<List<string>> loadData(string fileName)
    {
        FileStream stream = File.Open("Assets/Datas/" + fileName, FileMode.Open, FileAccess.Read);
        IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        int columns = result.Tables[0].Columns.Count;
        int rows = result.Tables[0].Rows.Count;
        List<List<string>> entireList = new List<List<string>>();
        //dumping contents
        for (int i = 1; i < rows; i++)
        {
            string s = null;
            entireList.Add(new List<string>());
            for (int j = 0; j < columns;   j++)
            {
                s = result.Tables[0].Rows[i][j].ToString();
                if (s != "")
                {
                    // Index i - 1 matches the list just added because row 0 is skipped.
                    entireList[i - 1].Add(s);
                }

            }

        }
        stream.Close();
        return entireList;
    }
    public void initializeWS()
    {
        if(initialized == true)
        {
            return;
        }
        initialized = true;
        // Rows come from utils.loadData, not from the loadData method above.
        foreach (List<string> row in utils.loadData("upgrades.xlsx"))
        {
            if(row.Count > 0 && row[0] == "Attack")
            {
                dumpingItem = upgradeItems[0];
                dumpmode = "";
            }
            else if (row.Count > 0 && row[0] == "Attack Speed")
            {
                dumpingItem = upgradeItems[1];
                dumpmode = "";
            }
            else if (row.Count > 0 && row[0] == "Health")
            {
                dumpingItem = upgradeItems[2];
                dumpmode = "";
            }
            else if (row.Count > 0 && row[0] == "Armor")
            {
                dumpingItem = upgradeItems[3];
                dumpmode = "";
            }
            else if (row.Count > 0 && (row[0] == "Stat" || row[0] == "Price"))
            {
                if(dumpingItem == null)
                {
                    Debug.Log("error: why dumping item is null?");
                }
                else
                {
                    dumpmode = row[0];
                }
            }
            else
            {
                dumpmode = "";
            }

            // Cell 0 holds the row label, so values start at index 1; float.Parse throws on a cell
            // that is not a number.
            for (int i = 1; i < row.Count; i++)
            {
                if(dumpmode != "")
                {
                    dumpArray.Add(float.Parse(row[i]));
                }
            }
            // Example: a "Health" row followed by "Price, 10, 20, 30" calls
            // upgradeItems[2].setPrice with {10, 20, 30}.
            if(dumpArray.Count != 0)
            {
                if(dumpmode == "Price")
                {
                    dumpingItem.setPrice(dumpArray.ToArray());
                }
                if (dumpmode == "Stat")
                {
                    dumpingItem.setStat(dumpArray.ToArray());
                }
            }

            dumpArray = new List<float>();

        }
    }

}
