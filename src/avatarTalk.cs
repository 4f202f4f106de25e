using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so attaching this component changes nothing at runtime.
/// </summary>
public class avatarTalk : MonoBehaviour {

	// Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }
}
