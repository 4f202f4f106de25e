/*
 * When this object's particle system hits another object, calls Extinguish on each
 * ExtinguishableFire found on the colliders in the collision events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ParticleCollision : MonoBehaviour
{
	private ParticleSystem m_ParticleSystem;
	/// <summary>
	/// Kept as a field so every collision callback refills the same list.
	/// </summary>
	private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();

	
	void Start ()
	{
		m_ParticleSystem = GetComponent<ParticleSystem>();		
	}
	
	void OnParticleCollision (GameObject other)
	{
        // The returned count, not the list size, bounds the loop below.
        int count = m_ParticleSystem.GetCollisionEvents (other, m_CollisionEvents);

		for (int i = 0; i < count; i++)
		{
			Component collider = m_CollisionEvents[i].colliderComponent;
			ExtinguishableFire fire = collider.GetComponent<ExtinguishableFire>();
			if (fire != null)
			{
				fire.Extinguish();
			}			
		}
	}
}
