/*
 * Loads localized UI text from an XML spreadsheet resource into a static table keyed first by text
 * ID, then by language label. Awake fills the table only when it is empty, so it is read once per
 * session. getInfo maps the system language to one of three labels and returns the matching text.
 * When the ID or language is missing, it logs a line and returns an empty string.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class otherInfo : MonoBehaviour
{
    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

    public static otherInfo instance;

    // 对话里角色名的文字ID
    public enum textID
    {
        葡萄精 = 501,
        魔鹿 = 502,
        魔鸦 = 503,
        魔王 = 504
    }

    void Awake()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    public static string getInfo(int gameID)
    {
        string country = string.Empty;
        SystemLanguage language = Application.systemLanguage;
        // All three Chinese settings share one label. Every language other than Chinese and
        // Japanese falls back to "USA".
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
        {
            country = "中国";
        }
        else if (language == SystemLanguage.Japanese)
        {
            country = "日本";
        }
        else
        {
            country = "USA";
        }

        if (!langhuageDire.ContainsKey(string.Empty + gameID))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            return string.Empty;
        }
        if (!langhuageDire[string.Empty + gameID].ContainsKey(country))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + country);
            return string.Empty;
        }

        return langhuageDire[string.Empty + gameID][country];
    }

    void newRead()
    {
        XmlDocument document = new XmlDocument();
        TextAsset txa = Resources.Load("Data/OtherInfo") as TextAsset;
        document.LoadXml(txa.text);
        XmlNodeList rolws = null;
        // Looks for a child of the document's last node whose first attribute is "Sheet1". The
        // rows are the children of that node's first child, and a later match replaces an earlier
        // one.
        foreach (XmlNode node in document.LastChild)
        {
            if (node.Attributes.Count > 0 && node.Attributes[0].Value == "Sheet1")
            {
                rolws = node.FirstChild.ChildNodes;
            }
        }
        if (rolws != null)
        {
            int index = 0;
            foreach (XmlNode node in rolws)
            {
                if (node.Name == "Row")
                {
                    index++;
                    // The first Row is skipped as a header.
                    if (index == 1)
                        continue;
                    if (node.ChildNodes[0] != null && node.ChildNodes[0].ChildNodes[0] != null)
                    {
                        Dictionary<string, string> dc = new Dictionary<string, string>();
                        // Cells are read by position: country, then ID, then text. A missing ID or
                        // text cell becomes an empty string.
                        string country = node.ChildNodes[0].ChildNodes[0].InnerText;
                        string id = node.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? string.Empty;
                        string value = node.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? string.Empty;

                        dc.Add(country, value);

                        // An empty country ends the whole load, so no later rows are read.
                        if (country == string.Empty)
                            return;

                        // For example, rows (中国, 119, A) and (日本, 119, B) give
                        // langhuageDire["119"] with both keys. A repeated ID and country pair
                        // keeps the last value.
                        if (!langhuageDire.ContainsKey(id))
                        {
                            langhuageDire.Add(id, dc);
                        }
                        else
                        {
                            if (!langhuageDire[id].ContainsKey(country))
                            {
                                langhuageDire[id].Add(country, value);
                            }
                            else
                            {
                                langhuageDire[id][country] = value;
                            }

                        }
                    }
                }
            }
        }
    }
}
