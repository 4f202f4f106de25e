using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float timer;
    
    void OnEnable() 
    {
        // The timer is reset on every enable, so a re-enabled effect stops again after
        // effectDuration.
        timer = effectDuration;
    }
    
    // Update is called once per frame
    void Update () 
    {
            
        //Fade out the effect after a while automatically
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                // Also stops child systems. Particles already emitted are left to finish.
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate demoMove = gameObject.GetComponent<CFX_Demo_Translate>();
                if(demoMove != null)
                    demoMove.enabled = false;
            }

        }
    }
}
