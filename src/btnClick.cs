using UnityEngine;
using UnityEngine.UI;

public class btnClick : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
            NewEventInterface.AddOnEvent(transform, click, NewEventInterface.onClick);

    }
    void click(Transform tr)
    {

        // The grandparent must define Click1 taking a GameObject, as change_color_g5 and
        // click_by_one_by do; SendMessage by default logs an error if no receiver handles it.
        transform.parent.parent.SendMessage("Click1", this.gameObject);

    }


  
	// Update is called once per frame
	void Update ()
    {
		
	}
}
