/*
 * On enable, shows the first child only when every event of the page chosen by pageIndex has a
 * non-zero PlayerPrefs flag. A pageIndex of 0 or outside 1 to 7 hides it. The static page checks
 * are public and share one rule: each enum value's name is a PlayerPrefs key, and any missing or
 * zero key makes the page incomplete.
 */
using UnityEngine;

public class showXiongShou : MonoBehaviour {

	public int pageIndex;
	void OnEnable()
	{
		if (check ()) {
			transform.GetChild(0).gameObject.SetActive(true);
		}else{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	bool check()
	{
		if (pageIndex == 0) {
			return false ;
		}else if(pageIndex==1){
			return page1IsOK();
		}else if(pageIndex==2){
			return page2IsOK();
		}else if(pageIndex==3){
			return page3IsOK();
		}else if(pageIndex==4){
			return page4IsOK();
		}else if(pageIndex==5){
			return page5IsOK();
		}else if(pageIndex==6){
			return page6IsOK();
		}else if(pageIndex==7){
			return page7IsOK();
		}
		return false;
	}
	public static bool page1IsOK()
	{
		// ToString on each boxed enum value yields its name, which is the key read here; an enum
		// with no values makes the loop skip and returns true.
		foreach(var item in System.Enum.GetValues(typeof(EventName_1page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page2IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_2page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page3IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_3page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page4IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_4page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page5IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_5page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page6IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_6page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
	public static bool page7IsOK()
	{
		foreach(var item in System.Enum.GetValues(typeof(EventName_7page))){
			if(PlayerPrefs.GetInt(item.ToString(),0)==0){
				return false;
			}
		}
		return true;
	}
}
