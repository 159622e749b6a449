/*
 * Moves a block down at a set speed each physics step, deletes it after three seconds, and costs a
 * life when a Block-tagged object touches the DeathRay trigger.
 */
using UnityEngine;

public class BlockMover : MonoBehaviour
{

    public float speed;

    GameObject healthManager;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 3);

        healthManager = GameObject.Find("HealthManager");
    }

    void FixedUpdate()
    {
        // Translate uses local space by default, so a block spawned with a rotation travels along
        // its own tilted down axis.
        transform.Translate(Vector3.down * speed * Time.fixedDeltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "DeathRay" && this.gameObject.tag == "Block")
        {
            healthManager.GetComponent<PlayerHealth>().DecreaseHealth();
        }
    }

    
}
