/*
 * Creates a GameObject named SQL carrying a SQLiteTT component the first time it is requested,
 * then keeps returning that component.
 */
using UnityEngine;
using SQLiter;

public class ad_SQL : MonoBehaviour
{
	public static SQLiter.SQLiteTT instance = null;

	// Use this for initialization
	void Start ()
	{
	
	}

	public static SQLiter.SQLiteTT GetInstance()
	{
		if (instance == null)
			instance = new GameObject("SQL").AddComponent(typeof(SQLiter.SQLiteTT)) as SQLiter.SQLiteTT;
		return instance;
	}
}
