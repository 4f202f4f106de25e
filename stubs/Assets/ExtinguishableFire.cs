// Stand-in for the asset script ExtinguishableFire (a fire that particle hits put out): no fire is drawn here,
// so it says that it is put out.
using UnityEngine;

public class ExtinguishableFire : MonoBehaviour
{
    public void Extinguish()
    {
        Debug.Log(name + " is put out");
    }
}
