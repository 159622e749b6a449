/*
 * Removes the object it sits on after a set number of seconds, optionally giving its AudioSource a
 * random pitch first so repeated sounds vary.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{

    public float seconds = 1f;

    public bool randomisePitch;
    public AudioSource audioSource;
    public Vector2 minMaxPitch;
    
    // Start is called before the first frame update
    void Start()
    {
        if (randomisePitch)
        {
            audioSource.pitch = Random.Range(minMaxPitch.x, minMaxPitch.y);
        }


        Destroy(this.gameObject, seconds);
    }

  

}
