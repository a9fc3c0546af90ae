/*
 * Plays scripted instructions. A caller triggers the ground or helicopter queue, and each
 * Instruction in the matching array is sent in turn up the parent hierarchy as a ShowInstruction
 * message. The ground queue also locks player input and enables the camera tagged SniperCamera
 * right away, then sets its sniperShow animator flag 27 seconds later. Controls stay locked until
 * UnLockControls is called.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One queued message: the ID passed to ShowInstruction and the seconds to wait before sending it,
/// counted from the previous message.
/// </summary>
[System.Serializable]
public class Instruction{
	public string instructionID;
	public float delay;
}

public class GHQCommunication : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently awakened instance; it is null until one has woken.
    /// </summary>
    public static GHQCommunication instance {get; private set;}

	public Instruction[] ground_instructions;
    public Instruction[] heli_instructions;
	void Awake(){

        instance = this;
	}

	public void UpdateGroundInstructionQueue (){
		StartCoroutine(SendInstructions(ground_instructions));
        InputControl.lockControls = true;
        // The 27 s delay runs independently of the instruction coroutine, so the camera animation
        // starts at a fixed time whatever the instruction delays add up to.
        Invoke("SniperCamera", 27f);
        BeforeSniperCamera();
	}

    public void UpdateHeliInstructionQueue()
    {
        StartCoroutine(SendInstructions(heli_instructions));
    }

	// Sends the instructions up the parent chain in order, each after waiting its own delay.
	IEnumerator SendInstructions(Instruction[] instructions){
		foreach (Instruction item in instructions)
		{
			yield return StartCoroutine(Delay(item.delay));
			// Needs a parent transform; DontRequireReceiver lets the message pass without error
			// when no object handles it.
			transform.parent.SendMessageUpwards("ShowInstruction", item.instructionID, SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator Delay(float d){
		yield return new WaitForSeconds(d);
	}

	void SniperCamera(){
		GameObject camera = GameObject.FindGameObjectWithTag("SniperCamera");
		camera.GetComponent<Animator>().SetBool("sniperShow", true);
	}

    void BeforeSniperCamera(){
		GameObject camera = GameObject.FindGameObjectWithTag("SniperCamera");
		camera.GetComponent<Camera>().enabled = true;
	}

    public void UnLockControls (){
        InputControl.lockControls = false;
    }

    public void PauseGHQ (bool pause){
        transform.parent.SendMessage("GamePaused", pause, SendMessageOptions.DontRequireReceiver);
    }


}
