/*
 * Reads spreadsheet XML from Resources and serves talk lines; readRows and langText are shared
 * with the tip and option readers. getTalkList returns "speaker|text" entries for one talk ID in
 * row order, from rows read once and cached, and logs when none match.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对话数据 Data/TalkInfo：每行 对话ID、说话人(avatarInfo.avatarID)、中文、English，同一对话按行的顺序
/// </summary>
public class talkInfos
{
    static List<string[]> rows;

    public static ArrayList getTalkList(int id)
    {
        if (rows == null)
        {
            rows = readRows("Data/TalkInfo");
        }
        ArrayList list = new ArrayList();
        foreach (string[] row in rows)
        {
            if (row[0] == string.Empty + id)
            {
                list.Add(row[1] + "|" + langText(row));
            }
        }
        if (list.Count == 0)
        {
            Debug.Log("当前EXCEl里没有该对话，请添加TalkID--" + id);
        }
        return list;
    }

    /// <summary>
    /// 中文取第3列，其他语言取第4列
    /// </summary>
    public static string langText(string[] row)
    {
        SystemLanguage language = Application.systemLanguage;
        // Any other system language, English included, takes the fourth cell, so every row needs
        // at least four cells.
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
        {
            return row[2];
        }
        return row[3];
    }

    /// <summary>
    /// 读 Sheet1 表头以下的每一行
    /// </summary>
    public static List<string[]> readRows(string path)
    {
        List<string[]> list = new List<string[]>();
        XmlDocument document = new XmlDocument();
        TextAsset txa = Resources.Load(path) as TextAsset;
        document.LoadXml(txa.text);
        // Walks the children of the document's last node, the root element, and uses each one
        // whose first attribute is Sheet1; its first child holds the Row elements.
        foreach (XmlNode node in document.LastChild)
        {
            if (node.Attributes.Count > 0 && node.Attributes[0].Value == "Sheet1")
            {
                int index = 0;
                foreach (XmlNode row in node.FirstChild.ChildNodes)
                {
                    // The counter advances only on Row elements and skips the first one, the
                    // header; each later row becomes an array of cell texts in child order.
                    if (row.Name == "Row" && ++index > 1)
                    {
                        string[] cells = new string[row.ChildNodes.Count];
                        for (int i = 0; i < cells.Length; i++)
                        {
                            cells[i] = row.ChildNodes[i].InnerText;
                        }
                        list.Add(cells);
                    }
                }
            }
        }
        return list;
    }
}
