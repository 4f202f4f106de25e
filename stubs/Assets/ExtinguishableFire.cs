// Stand-in for the asset script ExtinguishableFire (a fire that particle hits put out).
using UnityEngine;

public class ExtinguishableFire : MonoBehaviour
{
    public void Extinguish()
    {
        GetComponent<ParticleSystem>().Stop(true);
    }
}
