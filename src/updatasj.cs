/*
 * Registers a 3.0 timer with timerManager whose callback destroys this GameObject, printing ERR if
 * that throws.
 */
using UnityEngine;

public class updatasj : MonoBehaviour {

    // Use this for initialization
    void Start () {
        timerManager.GetInstance().addTimer(3.0f, over);
    }
	void over(int id,object obj)
    {
        try
        {
            Destroy(this.gameObject);
        }
        catch
        {
            print("ERR");
        }

    }

}
