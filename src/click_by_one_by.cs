/*
 * Runs an ordered keypad code. Answerstr is split on commas into the digit sequence, and index
 * points at the next expected entry. Each press of a button named "0" to "9" either advances
 * index, or, on a wrong or final press, resets it to 0. A correct final press calls onOpen if
 * GetCanOp allows and locks the keypad.
 */
using UnityEngine;

public class click_by_one_by : baseGuizi
{
    public string Answerstr;
    private string nextNumb;
    /// <summary>
    /// Position of the next expected digit. It goes back to 0 on every re-enable until the keypad
    /// is solved.
    /// </summary>
    private int index;
    private string[] answers;
	private bool isOver=false;
	// Use this for initialization
	void Start ()
	{
	    if (Answerstr != string.Empty)
	    {
		    answers = Answerstr.Split(',');
		    index = 0;
	    }
	}

	void init()
	{
	    index = 0;
	}

    void OnEnable()
	{
		base.OnEnable();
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
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// All ten branches behave the same. Only a correct non-final digit keeps progress; any
		// other outcome falls through to init. Names other than "0".."9" are ignored.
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
    /// Digits are compared as integers. Example: with "3,1,4", pressing 3 and 1 moves index to 2,
    /// and 4 then opens the lock. Pressing 3, 3 resets index to 0 after the second press, so the
    /// code must be restarted from 3.
    /// </summary>
    bool check(string numb)
    {
        if (int.Parse(answers[index]) == int.Parse(numb))
        {
            if (index == answers.Length - 1)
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
