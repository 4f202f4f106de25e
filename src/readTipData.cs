/*
 * Looks up tip text by level and page, reading the rows once and caching them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 提示页文字 Data/TipData：每行 关卡、页、中文、English
/// </summary>
public class readTipData
{
    static List<string[]> rows;

    public static string getInfo(int level, int page)
    {
        if (rows == null)
        {
            rows = talkInfos.readRows("Data/TipData");
        }
        foreach (string[] row in rows)
        {
            // Cells are compared as text, so a cell "01" does not match page 1; no match logs and
            // gives an empty string.
            if (row[0] == string.Empty + level && row[1] == string.Empty + page)
            {
                return talkInfos.langText(row);
            }
        }
        Debug.Log("当前EXCEl里没有该提示，请添加--" + level + "_" + page);
        return string.Empty;
    }
}
