using UnityEngine;

public class SwitchOnAll : MonoBehaviour {
    public GameObject canvas;
    public GameObject Admanager;
    public GameObject adsCallers;
    
	// Use this for initialization
	void Start () {
        // Activation order matters; each field must be assigned, or Start throws.
        canvas.SetActive(true);
        Admanager.SetActive(true);
        adsCallers.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
