/*
 * Reads the Data/itemPro spreadsheet XML into a static dictionary that maps an item id to three
 * text cells, and getInfo returns the cell matching the device language. The dictionary is shared
 * by all instances and outlives scene changes, so Start loads it only while it is still empty.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class readItemData : MonoBehaviour {
    public static readItemData instance;
    /// <summary>
    /// Each value holds the second, third and fourth cells of a row, in that order; an id is kept
    /// from its first row only.
    /// </summary>
    public static Dictionary<string, string[]> langhuageDire = new Dictionary<string, string[]>();
    public Text readData;

    
	// Use this for initialization
    void Start() {
        instance = this;
        if (langhuageDire.Count == 0) {
            newRead();
        }
    }

    /// <summary>
    /// Unknown ids return an empty string. Chinese variants read element 0, Japanese element 2,
    /// which holds the fourth cell, and every other language element 1.
    /// </summary>
    public static string getInfo(string itemID){
        if (!langhuageDire.ContainsKey(itemID))
        {
            return string.Empty;
        }
        int languageIndex=0;
        SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.Chinese||
            language == SystemLanguage.ChineseSimplified||
            language == SystemLanguage.ChineseTraditional)
        {
            languageIndex = 0;
        }
        else if (language == SystemLanguage.Japanese)
        {
            languageIndex = 2;
        }
        else
        {
            languageIndex = 1;
        }
        return langhuageDire[itemID][languageIndex];
    }

    void newRead() {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        TextAsset textAsset = Resources.Load("Data/itemPro") as TextAsset;
        xmldoc.LoadXml(textAsset.text);
        XmlNodeList idNode = null;
        // The sheet is found among the last top-level node's children as the node whose first
        // attribute is Sheet1; its first child's children are the rows.
        foreach (XmlNode item in xmldoc.LastChild.ChildNodes)
        {
            if (item.Attributes.Count > 0 && item.Attributes[0].Value == "Sheet1")
            {
                idNode = item.FirstChild.ChildNodes;
            }
        }
        if (idNode != null)
        {
            int rowCount = 0;
            foreach (XmlNode item in idNode)
            {
                if (item.Name == "Row")
                {
                    rowCount++;
                    // The first Row is a header and is skipped.
                    if (rowCount == 1)
                    {
                        continue;
                    }
                    else
                    {
                        if (item.ChildNodes[0] != null && item.ChildNodes[0].ChildNodes[0] != null)
                        {
                            string id = item.ChildNodes[0].ChildNodes[0].InnerText;
                            // Missing cells or cell contents yield empty strings, since an
                            // XmlNodeList index past its end returns null.
                            string chaName = item.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? string.Empty;
                            string EngName = item.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? string.Empty;
                            string RuName = item.ChildNodes[3]?.ChildNodes[0]?.InnerText ?? string.Empty;
                            if (id == string.Empty)
                            {
                                // An empty id ends the whole read, so rows after it are never
                                // loaded.
                                return;
                            }

                            if (!langhuageDire.ContainsKey(id))
                            {
                                string[] data = new string[3] { chaName, EngName, RuName };
                                langhuageDire.Add(id, data);
                            }
                        }
                    }
                }
            }
        }
    }
}
