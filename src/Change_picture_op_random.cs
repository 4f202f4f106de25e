/*
 * Runs a combination lock of up to nine wheels. Each wheel is a child named "1" to "9", and its
 * own children named "1" to MAXImage are the faces it can show. Start picks the target combination
 * from ans by a stored index, sets the lock counters to their start values and draws each wheel
 * through init. Each click on a wheel advances its counter, and changePassWord then shows the new
 * face, plays a sound and compares the first btnCount counters with a1 onward. A full match calls
 * success, which opens the lock through the base class and sets isOpen.
 */
using UnityEngine;
using DG.Tweening;

public class Change_picture_op_random : baseGuizi {

	Transform item_btn1;
	Transform item_btn2;
	Transform item_btn3;
	Transform item_btn4;
	Transform item_btn5;
	Transform item_btn6;
	Transform item_btn7;
	Transform item_btn8;
	Transform item_btn9;

	/// <summary>
	/// Sets how many wheels count toward the solution; only values 1 to 9 can ever match, since
	/// changePassWord has no branch for any other value.
	/// </summary>
	public int btnCount;
	/// <summary>
	/// Highest face number; a counter at MAXImage wraps back to 1 on the next click.
	/// </summary>
	public int MAXImage;
	public int start1;
	public int start2;
	public int start3;
	public int start4;
	public int start5;
	public int start6;
	public int start7;
	public int start8;
	public int start9;

	public int a1;
	public int a2;
	public int a3;
	public int a4;
	public int a5;
	public int a6;
	public int a7;
	public int a8;
	public int a9;


	/// <summary>
	/// isOpen is set once the lock opens, and isInit marks that Start has finished its setup.
	/// </summary>
	bool isOpen;
	bool isInit;

	int lock1,lock2,lock3,lock4,lock5,lock6,lock7,lock8,lock9;

	public string[] ans;

	// Use this for initialization
	void Start () {

		// The stored index must fall within ans, and the chosen entry needs at least min(btnCount,
		// 5) comma-separated integers or int.Parse throws; for example "2,4,1" with btnCount 3
		// gives a1 = 2, a2 = 4, a3 = 1.
		string answer = ans[PlayerPrefs.GetInt ("rundom_numb_1", 0)];
		string[] infos = answer.Split (',');
		a1 = int.Parse (infos [0]);
		if (btnCount > 1)
		{
			a2 = int.Parse (infos [1]);
		}
		if (btnCount > 2)
		{
			a3 = int.Parse (infos [2]);
		}
		if (btnCount > 3)
		{
			a4 = int.Parse (infos [3]);
		}
		// Only a1–a5 come from the answer string, each only for a wheel in use. a6–a9 keep their
		// inspector values, so for btnCount above 5 they must be set by hand.
		if (btnCount > 4)
		{
			a5 = int.Parse (infos [4]);
		}
		lock1 = start1;
		lock2 = start2;
		lock3 = start3;
		lock4 = start4;
		lock5 = start5;
		lock6 = start6;
		lock7 = start7;
		lock8 = start8;
		lock9 = start9;
		item_btn1 = transform.Find ("1");
		item_btn2 = transform.Find ("2");
		item_btn3 = transform.Find ("3");
		item_btn4 = transform.Find ("4");
		item_btn5 = transform.Find ("5");
		item_btn6 = transform.Find ("6");
		item_btn7 = transform.Find ("7");
		item_btn8 = transform.Find ("8");
		item_btn9 = transform.Find ("9");

	
		init ();
		// Set only after the first init, so that OnEnable, which Unity runs before Start on first
		// activation, leaves the setup to Start.
		isInit = true;
	}

	new void OnEnable()
	{
		
		base.OnEnable ();
		// Re-enabling an unsolved lock puts every wheel back on its start face; a solved lock
		// keeps its faces.
		if (isInit&&!isOpen)
		{
			lock1 = start1;
			lock2 = start2;
			lock3 = start3;
			lock4 = start4;
			lock5 = start5;
			lock6 = start6;
			lock7 = start7;
			lock8 = start8;
			lock9 = start9;
			init ();
		}
		showPassBtn ();
	}



	void init()
	{
		// The init flag makes changePassWord draw the face quietly, with no sound and no solution
		// check, and skip a face child that is missing.
		if (item_btn1) 
		{
			NewEventInterface.AddOnEvent (item_btn1, Click1, "onClick");
			changePassWord (item_btn1.gameObject, lock1, true);
		}
		if (item_btn2) 
		{
			NewEventInterface.AddOnEvent (item_btn2, Click1, "onClick");
			changePassWord (item_btn2.gameObject, lock2, true);
	
		}
		
		if (item_btn3) 
		{
			NewEventInterface.AddOnEvent (item_btn3, Click1, "onClick");
			changePassWord (item_btn3.gameObject, lock3, true);
		}
		
		if (item_btn4) 
		{
			NewEventInterface.AddOnEvent (item_btn4, Click1, "onClick");
			changePassWord (item_btn4.gameObject, lock4, true);
		}
		
		if (item_btn5) 
		{
			NewEventInterface.AddOnEvent (item_btn5, Click1, "onClick");
			changePassWord (item_btn5.gameObject, lock5 , true);
		}

		if (item_btn6) 
		{
			NewEventInterface.AddOnEvent (item_btn6, Click1, "onClick");
			changePassWord (item_btn6.gameObject, lock6, true);
		}
		
		if (item_btn7) 
		{
			NewEventInterface.AddOnEvent (item_btn7, Click1, "onClick");
			changePassWord (item_btn7.gameObject, lock7, true);
		}
		
		if (item_btn8) 
		{
			NewEventInterface.AddOnEvent (item_btn8, Click1, "onClick");
			changePassWord (item_btn8.gameObject, lock8, true);
		}
		
		if (item_btn9) 
		{
			NewEventInterface.AddOnEvent (item_btn9, Click1, "onClick");
			changePassWord (item_btn9.gameObject, lock9, true);
		}
	}


	
	public void Click1(Transform tr)
	{
		GameObject go = tr.gameObject;
		// Example with MAXImage 4: a counter at 4 becomes 5, which equals MAXImage + 1 and wraps
		// to 1. The wrap tests only for equality, so counters are expected to stay within 1 to
		// MAXImage.
		if (tr == item_btn1) {
			lock1++;
			if (lock1 == MAXImage + 1) {
				lock1 = 1;
			}
			changePassWord (go,lock1);
				
		}
		else if (tr == item_btn2) {
			lock2++;
			if (lock2 == MAXImage + 1) {
				lock2 = 1;
			}
			changePassWord (go,lock2);
			
		}
		
		else if (tr == item_btn3) {
			lock3++;
			if (lock3 == MAXImage + 1) {
				lock3 = 1;
			}
			changePassWord (go,lock3);
		}
		
		else if (tr == item_btn4) {
			lock4++;
			if (lock4 == MAXImage + 1) {
				lock4 = 1;
			}
			changePassWord (go,lock4);
		}
		
		else if (tr == item_btn5) {
			lock5++;
			if (lock5 == MAXImage + 1) {
				lock5 = 1;
			}
			changePassWord (go,lock5);
		}
		
		
		else if (tr == item_btn6) {
			lock6++;
			if (lock6 == MAXImage + 1) {
				lock6 = 1;
			}
			changePassWord (go,lock6);
		}
		
		else if (tr == item_btn7) {
			lock7++;
			if (lock7 == MAXImage + 1) {
				lock7 = 1;
			}
			changePassWord (go,lock7);
		}
		
		else if (tr == item_btn8) {
			lock8++;
			if (lock8 == MAXImage + 1) {
				lock8 = 1;
			}
			changePassWord (go,lock8);
		}
		
		else if (tr == item_btn9) {
			lock9++;
			if (lock9 == MAXImage + 1) {
				lock9 = 1;
			}
			changePassWord (go,lock9);
		}
	}
	void changePassWord(GameObject go,int numb,bool init = false)
	{
		// Once open, the faces stay fixed even though Click1 still advances the counters.
		if (isOpen)
		{
			return;
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			go.transform.GetChild (i).gameObject.SetActive (false);
		}
		if (init)
		{
			if (go.transform.Find (numb + "")) 
			{
				go.transform.Find (numb + "").gameObject.SetActive (true);
			}
			return;
		}
		// Outside init, every value from 1 to MAXImage needs a face child of that name, since a
		// failed Find here ends in a null reference.
		go.transform.Find (numb + "").gameObject.SetActive (true);


        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
       
		// Only the first btnCount wheels are compared; wheels beyond that count can show any face.
		if (btnCount == 1)
		{
			if (lock1 == a1)
			{
				success ();
			}
		}
		else if (btnCount == 2)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2))
			{
				success ();
			}
		}
		else if (btnCount == 3)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3))
			{
				success ();
			}
		}
		else if (btnCount == 4)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4))
			{
				success ();
			}
		}
		else if (btnCount == 5)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4)
			    &&(lock5 == a5))
			{
				success ();
			}
		}
		else if (btnCount == 6)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4)
			    &&(lock5 == a5)
			    &&(lock6 == a6))
			{
				success ();
			}
		}
		else if (btnCount == 7)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4)
			    &&(lock5 == a5)
			    &&(lock6 == a6)
			    &&(lock7 == a7))
			{
				success ();
			}
		}
		else if (btnCount == 8)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4)
			    &&(lock5 == a5)
			    &&(lock6 == a6)
			    &&(lock7 == a7)
			    &&(lock8 == a8))
			{
				success ();
			}
		}
		else if (btnCount == 9)
		{
			if ((lock1 == a1)
			    &&(lock2 == a2)
			    &&(lock3 == a3)
			    &&(lock4 == a4)
			    &&(lock5 == a5)
			    &&(lock6 == a6)
			    &&(lock7 == a7)
			    &&(lock8 == a8)
			    &&(lock9 == a9))
			{
				success ();
			}
		}
	}

	void success()
	{
		// If GetCanOp refuses, isOpen stays false, so the lock stays live and the next full match
		// tries again.
		if (GetCanOp())
		{
			onOpen ();
			isOpen = true;
		}
	}

}
