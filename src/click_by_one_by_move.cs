/*
 * Runs the same ordered keypad code as click_by_one_by, splitting Answerstr into digits and
 * tracking the next expected one. Each press also bounces the pressed key up and back down. A
 * correct final press calls onOpen if GetCanOp allows and then ignores all input.
 */
using UnityEngine;
using DG.Tweening;
public class click_by_one_by_move : baseGuizi
{
    public string Answerstr;
    private string nextNumb;
    private int index;
    private string[] st;
	private bool isOver=false;
	// Use this for initialization
	void Start ()
	{
	    if (Answerstr != string.Empty)
	    {
		    st = Answerstr.Split(',');
		    index = 0;
	    }
	}

	void init()
	{
	    index = 0;
	}

    void OnEnable()
	{
		if(isOver)
		{
			return;
		}
	    init();
	}

	public void Click1(GameObject go)
	{
		if(isOver)
		{
			return;
		}
	    // The key moves to local y 98 over 0.2 s, and OnKill then moves it to y -21. That return
	    // happens once the first tween finishes or is killed.
	    go.transform.DOLocalMoveY(98, 0.2f).OnKill(() =>
	    {
		    go.transform.DOLocalMoveY(-21, 0.2f);
	    });
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// Every branch is identical. A correct non-final digit keeps progress; a wrong or final
		// digit falls through to init, which sets index back to 0.
		if (go.name == "1")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "2")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "3")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "4")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "5")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "6")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "7")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "8")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "9")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
		else if (go.name == "0")
		{
			if (check(go.name))
			{
				return;
			}
			init();
		}
	}

    /// <summary>
    /// Returns true only for a correct non-final digit. A final correct digit opens the lock when
    /// GetCanOp allows, but returns false, so index is also reset.
    /// </summary>
    bool check(string numb)
    {
        if (int.Parse(st[index]) == int.Parse(numb))
        {
            if (index == st.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                return false;
            }
            index++;
            return true;
        }
        return false;
    }

} 
