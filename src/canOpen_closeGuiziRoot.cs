/*
 * Toggles a container named "root" open or closed with a pair of buttons and persists the choice
 * through SQLManager under saveRootInfo. Start restores the saved root state. It also restores
 * each child of root that carries a baseGuizi with a save key, then calls onOpen. A click writes
 * the new state, swaps which button is visible, and can mirror the state onto a matching object
 * under CallObj and a stored cabinet state. It can also play a sound.
 */
using UnityEngine;

public class canOpen_closeGuiziRoot :baseGuizi
{
    private Transform close_btn;
    private Transform open_btn;
    private Transform root;

    /// <summary>
    /// Name of an object under CallObj's "openGuiziRoot" whose active state and stored state follow
    /// this toggle. An empty value skips that step.
    /// </summary>
    public string The_GuiZiName;
    public string saveRootInfo;
    public bool openOrCloseVoice=false;
    public string VoiceName;
	// Use this for initialization
	void Start ()
    {
        close_btn = transform.Find("close_btn");
        open_btn = transform.Find("open_btn");
        root = transform.Find("root");
        NewEventInterface.AddOnEvent(close_btn, Click, NewEventInterface.onClick);
        NewEventInterface.AddOnEvent(open_btn, Click, NewEventInterface.onClick);
        bool isOpen = SQLManager.GetInstance().GetOPState(saveRootInfo, LevelInGame, sceneInGame, true);//查表状态
        // Open shows root and close_btn. Closed shows open_btn only.
        if (isOpen)
        {
            root.gameObject.SetActive(true);
            open_btn.gameObject.SetActive(false);
            close_btn.gameObject.SetActive(true);
        }
        else
        {
            root.gameObject.SetActive(false);
            open_btn.gameObject.SetActive(true);
            close_btn.gameObject.SetActive(false);
        }
        // Children are restored after the root state is set. onOpen is called on every Start,
        // whether the root is open or closed.
        initChildRoot();
        onOpen();

    }

    private void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi script = root.GetChild(i).GetComponent<baseGuizi>();
            // Children without a baseGuizi, or with an empty saveOpenInfoKey, keep whatever active
            // state they already had.
            if (script != null && script.saveOpenInfoKey != string.Empty)
            {
                bool isOpen = SQLManager.GetInstance().GetOPState(script.saveOpenInfoKey, LevelInGame, sceneInGame, script.DefaultValue);//查表状态
                if (isOpen)
                {
                    root.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    root.GetChild(i).gameObject.SetActive(false);

                }
            }
           
        }
    }

    void Click(Transform tr)
    {
        if (tr == close_btn)
        {
            // The new state is saved under saveRootInfo, the key Start reads it back from.
            if (saveRootInfo != string.Empty)
            {
                SQLManager.GetInstance().ChangeOPState(saveRootInfo, LevelInGame, sceneInGame, false);
            }
            // Closing hides root and swaps the buttons before the named object and its stored
            // state are cleared.
            root.gameObject.SetActive(false);
            open_btn.gameObject.SetActive(true);
            close_btn.gameObject.SetActive(false);
            if (The_GuiZiName != string.Empty)
            {
                SQLManager.GetInstance().ChangeGuiZiState(The_GuiZiName, LevelInGame, sceneInGame, false);
                Transform guizi = CallObj.transform.Find("openGuiziRoot/" + The_GuiZiName);
                if (guizi != null)
                {
                    guizi.gameObject.SetActive(false);
                }
            }

        }
        else if (tr == open_btn)
        {
            if (saveRootInfo != string.Empty)
            {
                SQLManager.GetInstance().ChangeOPState(saveRootInfo, LevelInGame, sceneInGame, true);
            }
            // Opening mirrors the close branch, with every state set to true.
            root.gameObject.SetActive(true);
            open_btn.gameObject.SetActive(false);
            close_btn.gameObject.SetActive(true);
            if (The_GuiZiName != string.Empty)
            {
                SQLManager.GetInstance().ChangeGuiZiState(The_GuiZiName, LevelInGame, sceneInGame, true);
                Transform guizi = CallObj.transform.Find("openGuiziRoot/" + The_GuiZiName);
                if (guizi != null)
                {
                    guizi.gameObject.SetActive(true);
                }
            }

        }
        // The sound plays after either button. An empty VoiceName falls back to the shared cabinet
        // clip.
        if (openOrCloseVoice)
        {
            if (VoiceName == string.Empty)
            {
                audioManager.GetInstance().PlaySoundEffect("music/guizi");
            }
            else
            {
                audioManager.GetInstance().PlaySoundEffect("music/" + VoiceName);
            }
        }
    }
    
}
