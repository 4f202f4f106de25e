// Stand-in for the Unity engine: assets (Sprite, AudioClip, Material, GUISkin, TextAsset) and the SpriteRenderer,
// ParticleSystem and AudioSource components, kept as plain state in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class GUISkin : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        // No particles are drawn here: stopping them changes nothing the game reads.
        public void Stop(bool withChildren = true) { }

        // No physics here: a hit is sent as OnParticleCollision(other), and it is one event on other's collider.
        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.Add(new ParticleCollisionEvent { colliderComponent = go.transform });
            return 1;
        }
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        // No sound is played here.
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }
}
