/*
 * Keeps a stack of shown panels: Load pushes a panel, made from Resources or a hidden one reused
 * by name, and hides the previous top, while lastPanel and heidPanel pop the top. The name
 * dictionary outlives the stack, which is how a hidden panel comes back, and destroyed entries are
 * pruned from the stack before each change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 面板管理：LoadOther 把界面加载到指定父物体下；Load 把游戏里的场景、特写面板加载到 Canvas_scene/PanelRoot 下，
/// 用一个列表记录显示的顺序，最后一个是当前面板
/// </summary>
public class PanelManager : MonoBehaviour
{
    private List<GameObject> panelList = new List<GameObject>();
    // 按名字记录 Load 出来的面板（隐藏的也在）
    private Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

    public static PanelManager GetInstance()
    {
        return GetInstance<PanelManager>.Instance();
    }

    public Object LoadOther(string resPath, Transform parent)
    {
        return Instantiate(Resources.Load(resPath, typeof(GameObject)) as GameObject, parent);
    }

    /// <param name="heidLastPanel">隐藏当前面板</param>
    /// <param name="aotodestory">true：每次进入都重新创建；false：有隐藏的就直接显示它</param>
    public GameObject Load(string folder, string panelName, bool heidLastPanel = true, bool aotodestory = true)
    {
        // 换场景后销毁了的面板去掉
        panelList.RemoveAll(p => p == null);
        GameObject panel;
        panels.TryGetValue(panelName, out panel);
        if (panel != null)
        {
            // Removing it before the push keeps each panel in the stack once and moves a reused
            // one to the top.
            panelList.Remove(panel);
            // True destroys the old copy so a fresh one is built below; false reuses it with the
            // state it had while hidden.
            if (aotodestory)
            {
                Destroy(panel);
                panel = null;
            }
        }
        if (heidLastPanel && panelList.Count > 0)
        {
            panelList[panelList.Count - 1].SetActive(false);
        }
        if (panel == null)
        {
            // Canvas_scene/PanelRoot must exist in the loaded scene; the name is set to panelName
            // so heidPanel can later drop it from the dictionary.
            panel = Instantiate(Resources.Load(folder + panelName, typeof(GameObject)) as GameObject, GameObject.Find("Canvas_scene/PanelRoot").transform);
            panel.name = panelName;
            panels[panelName] = panel;
        }
        panel.SetActive(true);
        panelList.Add(panel);
        return panel;
    }

    /// <summary>
    /// 关掉当前面板，回到上一个面板
    /// </summary>
    public void lastPanel(bool showInit, bool dele)
    {
        panelList.RemoveAll(p => p == null);
        // With fewer than two panels there is nothing to return to, so the bottom one stays; for
        // example, a stack of [room, box] hides box and shows room again.
        if (panelList.Count < 2)
        {
            return;
        }
        heidPanel(dele);
        panelList[panelList.Count - 1].SetActive(true);
    }

    /// <summary>
    /// 隐藏（dele为true时销毁）当前面板
    /// </summary>
    public void heidPanel(bool dele)
    {
        panelList.RemoveAll(p => p == null);
        if (panelList.Count == 0)
        {
            return;
        }
        GameObject panel = panelList[panelList.Count - 1];
        panelList.RemoveAt(panelList.Count - 1);
        // Destroying also forgets the name so the next Load rebuilds it; hiding keeps it for
        // reuse.
        if (dele)
        {
            panels.Remove(panel.name);
            Destroy(panel);
        }
        else
        {
            panel.SetActive(false);
        }
    }

    public Transform GetPanel(string name)
    {
        GameObject panel;
        if (panels.TryGetValue(name, out panel) && panel != null)
        {
            return panel.transform;
        }
        return null;
    }

    /// <summary>
    /// 关闭 GameManager.showWaiting 打开的等待界面
    /// </summary>
    public void closeWaiting()
    {
        if (GameManager.waitingPanel != null)
        {
            Destroy(GameManager.waitingPanel);
            GameManager.waitingPanel = null;
        }
    }
}
