/*
 * Lists the options for a choice ID as "talkId|text" entries in the player's language, in file
 * order; the rows are read once and cached, and an unknown ID gives an empty list.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 选项数据 Data/SeleInfo：每行 选择ID、选中后开始的对话ID(0为没有)、中文、English
/// </summary>
public class seleInfos
{
    static List<string[]> rows;

    public static ArrayList getTalkList(int id)
    {
        if (rows == null)
        {
            rows = talkInfos.readRows("Data/SeleInfo");
        }
        ArrayList list = new ArrayList();
        foreach (string[] row in rows)
        {
            if (row[0] == string.Empty + id)
            {
                list.Add(row[1] + "|" + talkInfos.langText(row));
            }
        }
        return list;
    }
}
