/*
 * Destroys its own game object lifeTime seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class DecalDestroyer : MonoBehaviour
{
	public float lifeTime = 5.0F;

	IEnumerator Start ()
	{
		yield return new WaitForSeconds(lifeTime); 
		Destroy(gameObject);	
	}
}
