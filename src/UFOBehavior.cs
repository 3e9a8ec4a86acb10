using UnityEngine;

/// <summary>
/// A UFO on the way up. Hit once, it plays its particle and the UFO sound and is destroyed, so it
/// cannot be hit again.
/// </summary>
public class UFOBehavior : MonoBehaviour
{
    public ParticleSystem particle;

    public void playParticle()
    {
        // The particle is detached so that it plays on after the UFO is gone.
        particle.transform.SetParent(null);
        particle.Play();
        Destroy(particle.gameObject, 2f);
        FindObjectOfType<CharacterBehavior>().PlayUfoSe();
        Destroy(gameObject);
    }
}
