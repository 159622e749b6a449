/*
 * Holds the running score, which UpdateScore adds the given points to.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

    public int score;

    public void UpdateScore(int points)
    {
        score += points;
    }

}
