/*
 * Once started, fetches the list by a coroutine and fills both dictionaries keyed by each line's
 * first field: the icon by that number, from Resources moreGame/<number>, and the address by the
 * same text. On a download error it only prints the error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 更多游戏：从 GameManager.MoreGameURL 读取游戏列表（每行 "编号,地址"），图标用占位图
/// </summary>
public class MoreGameManager : MonoBehaviour
{
    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();
    public Dictionary<string, string> urlList = new Dictionary<string, string>();

    public static MoreGameManager GetInstance()
    {
        return GetInstance<MoreGameManager>.Instance();
    }

    void Start()
    {
        StartCoroutine(loadList());
    }

    IEnumerator loadList()
    {
        WWW www = new WWW(GameManager.MoreGameURL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            yield break;
        }
        foreach (string line in www.text.Split('\n'))
        {
            string[] info = line.Trim().Split(',');
            if (info.Length < 2)
            {
                continue;
            }
            // A first field that is not an integer makes int.Parse throw, which ends the coroutine
            // and leaves later lines unread.
            iconInfo[int.Parse(info[0])] = Resources.Load("moreGame/" + info[0], typeof(Sprite)) as Sprite;
            urlList[info[0]] = info[1];
        }
    }
}
