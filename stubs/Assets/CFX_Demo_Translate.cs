// Stand-in for the Cartoon FX asset script CFX_Demo_Translate (moves its object each frame while enabled).
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public Vector3 speed = new Vector3(0f, 30f, 0f);

    void Update()
    {
        float dt = Time.deltaTime;
        transform.localPosition += new Vector3(speed.x * dt, speed.y * dt, speed.z * dt);
    }
}
