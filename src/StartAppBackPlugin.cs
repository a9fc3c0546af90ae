using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start() {
		StartApp.StartAppWrapper.loadAd();
	}

	// Update is called once per frame
	void Update() {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Quits only when the ad SDK reports it did not take the back press.
            if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
                this.exit();
        }
	}

	void exit() {
		Application.Quit();
	}
}
