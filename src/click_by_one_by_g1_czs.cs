/*
 * Runs a sequence puzzle. Start picks a digit sequence from Answerstrs by a stored index, and each
 * digit button turns the dial item and is checked against the next expected digit. A right digit
 * moves on, and a wrong one sends the sequence back to its first digit. The last right digit opens
 * the puzzle through the base class when GetCanOp allows.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by_g1_czs : baseGuizi {




	public string[] Answerstrs;
	public string Answerstr;
	string nextNumb;
	int index;
	string[] st;
	bool isOver;
	bool isInit;

	Transform item;
	Transform reStart;



	// Use this for initialization
	void Start () {
		// The key must hold an index within Answerstrs; its default of -1 is out of range.
		int answerIndex = PlayerPrefs.GetInt ("rundom_numb", -1);
		Answerstr = Answerstrs[answerIndex];
		
		if (Answerstr != string.Empty)
		{
			st = Answerstr.Split (new char[]{ ',' });
			index = 0;
		}
        item = transform.Find("item");
		reStart = transform.Find ("reStart");
		NewEventInterface.AddOnEvent (reStart, restartClick, "onClick");
        isInit = true;
	}
	void init()
	{
		index = 0;
	}
	void ro(int numb)
	{
        // Each step turns the dial 45 degrees clockwise: button 3 gives -90, button 1 gives 0 and
        // button 0 gives +45.
        item.DOLocalRotate(new Vector3(0, 0, (numb - 1) * -45), 0.1f);
	}
	new void OnEnable()
	{
		base.OnEnable ();
		if (isOver)
		{
			return;
		}
		// After Start has run, re-enabling keeps the progress through the sequence.
		if (isInit)
		{
			return;
		}
		init ();

	}
	void restartClick(Transform tr)
	{
		init ();
        item.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
	}
	public void Click1(GameObject go)
	{
		if (isOver)
		{
			return;
		}
		ro (int.Parse (go.name));
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		

		if (go.name == "1") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "2") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "3") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "4") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "5") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "6") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "7") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "8") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "9") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
		else if (go.name == "0") 
		{
			if (check (go.name))
			{
				return;
			}
			init ();
		}
	}


	bool check(string numb)
	{
		if (int.Parse (st [index]) == int.Parse (numb))
		{
			if (index == st.Length - 1)
			{
				print (11);
				if (GetCanOp())
				{
					onOpen ();
					isOver = true;
				}
				
				// Returning false at the end makes Click1 call init, so the sequence restarts at
				// its first digit even when GetCanOp refused.
				return false;
			}
			else
			{
				index++;
				return true;
			}
		}
		else
		{
			return false;
		}
	}
}
