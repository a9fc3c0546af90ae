/*
 * Watches for a level's win condition and, once it is met, announces that the mission is clear.
 * Start launches the coroutine named after levelCounter. Missions 1 and 4 poll the Enemies array
 * until none of its entries remain. A collider tagged Player entering this trigger also completes
 * the mission when trigger is set.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletionHandler : MonoBehaviour
{
    public Instruction inst;
    public GameObject[] Enemies;
    public bool trigger = false;
    public int levelCounter = 1;

    void Start ()
    {
        // The coroutine is started by its string name, so levelCounter must match an existing
        // Mission_ method; for example, 4 starts Mission_4.
        StartCoroutine("Mission_" + levelCounter);
    }

    public IEnumerator Mission_1()
    {
        bool keepRunning = true;
        while (keepRunning)
        {
            int count = 0;

            foreach (GameObject enemy in Enemies)
            {
                // Destroyed objects test false in Unity, so killed enemies stop counting.
                if (enemy)
                {
                    count++;
                }
            }

            if (count <= 0)
            {
                keepRunning = false;
            }

            // The wait still runs after count reaches zero, so MissionComplete fires about 0.1 s
            // later.
            yield return new WaitForSeconds(0.1f);
            
        }

        MissionComplete();
    }

    public IEnumerator Mission_2()
    {
        yield return new WaitForSeconds(0.1f);
    }

    public IEnumerator Mission_3()
    {
        yield return new WaitForSeconds(0.1f);
    }

    public IEnumerator Mission_4()
    {
        bool keepRunning = true;
        while (keepRunning)
        {
            int count = 0;

            foreach (GameObject enemy in Enemies)
            {
                if (enemy)
                {
                    count++;
                }
            }

            if (count <= 0)
            {
                keepRunning = false;
            }

            yield return new WaitForSeconds(0.1f);
            
        }

        MissionComplete();
    }

    public void MissionComplete ()
    {
        GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction", inst.instructionID, SendMessageOptions.DontRequireReceiver);
        LevelControl.instance.GameStatusChange(GameStatus.defaultStatus);
        LevelControl.instance.GameStatusChange(GameStatus.Clear);
    }

    void OnTriggerEnter(Collider col)
    {
        // Both conditions are required, so with trigger false, contact alone never completes the
        // mission.
        if(col.tag == "Player" && trigger)
        {
            MissionComplete();
        }
    }
}
