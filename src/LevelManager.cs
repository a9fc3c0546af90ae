/*
 * Reads the saved "Level1" value at start and sets the scene up for it: 0, which an unsaved key
 * also reads as, wakes the first enemy.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GameObject[] enemyToBeActive;
	public Transform Playertransform;
	public Transform LevelTwoTransform;
    // Use this for initialization
    void Start () {
        int level = PlayerPrefs.GetInt("Level1");
        if (level == 0)
        {
            enemyToBeActive[0].SetActive(true);
        }
        else if (level == 1)
        {
            // Level 1 starts the player at the second start point and wakes enemies 1 to 3, so the
            // array needs four entries; other values change nothing.
            Playertransform.position = LevelTwoTransform.position;
            Playertransform.rotation = LevelTwoTransform.rotation;
            enemyToBeActive[1].SetActive(true);
            enemyToBeActive[2].SetActive(true);
            enemyToBeActive[3].SetActive(true);
        }
	}
}
