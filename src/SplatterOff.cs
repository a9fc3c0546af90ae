/*
 * Hides the "Scope 1" image three seconds after it is seen enabled, checking it every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SplatterOff : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
    IEnumerator OffIt()
    {
        yield return new WaitForSeconds(3);
        GameObject.Find("Scope 1").GetComponent<Image>().enabled = false;
    }

    void Update () {
        if (GameObject.Find("Scope 1").GetComponent<Image>().enabled == true)
        {
            // A new wait starts each frame the image stays on, so the first to finish hides it.
            StartCoroutine(OffIt());
        }
    }
}
