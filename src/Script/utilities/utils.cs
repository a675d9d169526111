using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class utils
{
    // rows of the first sheet of Datas/fileName, each the non-empty cells as strings; the header row is dropped
    public static List<List<string>> loadData(string fileName)
    {
        List<List<string>> entireList = new List<List<string>>();
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);   // ExcelDataReader asks for code page 1252
        using (FileStream stream = File.Open(Application.dataPath + "/Datas/" + fileName, FileMode.Open, FileAccess.Read))
        using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream))
        {
            reader.Read();
            while (reader.Read())
            {
                List<string> row = new List<string>();
                for (int j = 0; j < reader.FieldCount; j++)
                {
                    // Invariant culture keeps the decimal point, so 1.5 never reads "1,5".
                    string s = Convert.ToString(reader.GetValue(j), CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(s))
                    {
                        row.Add(s);
                    }
                }
                // Empty cells are skipped, so values after a blank cell shift left, and a blank
                // row still adds an empty list.
                entireList.Add(row);
            }
        }
        return entireList;
    }

    public static string ReadJsonData(string fileName)
    {
        return File.ReadAllText(Application.streamingAssetsPath + "/" + fileName);
    }

    // large values shortened with K, M, B; round: no decimals; roundUp: prices never show less than they are
    public static string floatToStr(float value, bool shorten = true, bool round = true, bool roundUp = false)
    {
        string[] units = { "", "K", "M", "B" };
        int unit = 0;
        // Numbers below 10000 stay whole: 9999 prints "9999", 123456 prints "123.46K". Nothing
        // goes past B.
        while (shorten && Mathf.Abs(value) >= 10000 && unit < units.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        if (round && unit == 0)
        {
            value = roundUp ? (float)Math.Ceiling(value) : (float)Math.Round(value);
        }
        else if (roundUp)
        {
            // Rounding to two places first keeps float noise off the ceiling: 12.34 stays 12.34,
            // 12.341 becomes 12.35.
            value = (float)(Math.Ceiling(Math.Round(value * 100.0, 2)) / 100);   // "0.##" would round to nearest
        }
        return value.ToString(unit > 0 || !round ? "0.##" : "0", CultureInfo.InvariantCulture) + units[unit];
    }

    public static float distanceFrom(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    // the mouse's point on the board's plane, z 0
    public static Vector3 mouse2World(Camera camera, Vector3 mousePosition)
    {
        // z is the distance in front of the camera, so this lands on z 0 for a camera looking down
        // +z.
        mousePosition.z = -camera.transform.position.z;
        return camera.ScreenToWorldPoint(mousePosition);
    }

    // Unity objects are cloned; anything else is copied with its own lists and arrays, so the copy shares none
    public static T DeepCopy<T>(T obj)
    {
        if (obj is UnityEngine.Object o)
        {
            return (T)(object)UnityEngine.Object.Instantiate(o);
        }
        // MemberwiseClone is protected, so reflection reaches it; it copies every field shallowly.
        object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, null);
        // Walking the base types reaches their private fields, which DeclaredOnly on one type
        // never returns.
        for (Type t = copy.GetType(); t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(copy);
                if (v is Array a)
                {
                    // Array.Clone is shallow: the elements stay shared.
                    f.SetValue(copy, a.Clone());
                }
                else if (v is IList && v.GetType().IsGenericType)
                {
                    // Made by the list type's constructor that takes a collection; elements stay
                    // shared, and ArrayList and other non-generic collections are not copied.
                    f.SetValue(copy, Activator.CreateInstance(v.GetType(), v));
                }
            }
        }
        return (T)copy;
    }

    // the friendly grid cell at source + effect, or -1 where it falls off the grid
    public static int[] calculateEffectGrid(int[] effect, int[] source)
    {
        baseGrid[,] grids = GameObject.Find("gameManager").GetComponent<gameManager>().friendlyGrids;
        int x = source[0] + effect[0];
        int y = source[1] + effect[1];
        // Each axis is checked alone: source {2, 0} with effect {0, -1} gives {2, -1}.
        return new int[] { x >= 0 && x < grids.GetLength(0) ? x : -1, y >= 0 && y < grids.GetLength(1) ? y : -1 };
    }

    // a runic costs what a one-star runic of its tier sells for (placeableObject.calculateSellPrice)
    public static int calculatePrice(int tier)
    {
        // Tier 0 costs 1, tier 2 costs 9.
        return (int)Mathf.Pow(tier + 1, 2);
    }
}
