/*
 * Each frame, mirrors the health of the PlayerHealth on the same GameObject onto three heart
 * images, filling one per point.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUIManager : MonoBehaviour
{

    int health;

    public Image[] healthImages;

    public Sprite fulHealth, emptyHealth;

    private void Update()
    {
        health = gameObject.GetComponent<PlayerHealth>().GetHealth();


        // Zero or less empties all three; a value above 3 matches no branch and leaves the sprites
        // as they were. healthImages needs at least three entries.
        if (health <= 0)
        {
            healthImages[0].sprite = emptyHealth;
            healthImages[1].sprite = emptyHealth;
            healthImages[2].sprite = emptyHealth;


        } else if (health == 1)
        {
            healthImages[0].sprite = fulHealth;
            healthImages[1].sprite = emptyHealth;
            healthImages[2].sprite = emptyHealth;

        }
        else if (health == 2)
        {
            healthImages[0].sprite = fulHealth;
            healthImages[1].sprite = fulHealth;
            healthImages[2].sprite = emptyHealth;

        }
        else if (health == 3)
        {
            healthImages[0].sprite = fulHealth;
            healthImages[1].sprite = fulHealth;
            healthImages[2].sprite = fulHealth;

        }
    }
}
