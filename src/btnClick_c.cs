using UnityEngine;
using UnityEngine.UI;

public class btnClick_c : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {

    }
    private void OnMouseUp()
    {
        // OnMouseUp needs a Collider on this object, unlike btnClick which uses the UI click
        // event; the grandparent still receives Click1 with this GameObject.
        transform.parent.parent.SendMessage("Click1", this.gameObject);
    }



    // Update is called once per frame
    void Update ()
    {
		
	}
}
