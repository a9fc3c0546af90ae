using UnityEngine;

/// <summary>
/// The player's hit points, kept in FPSPlayer; the write that takes them to 0 fails the mission.
/// </summary>
public class DamageManager : MonoBehaviour {
	public float hp {
		get { return GetComponent<FPSPlayer>().hitPoints; }
		set {
			FPSPlayer player = GetComponent<FPSPlayer>();
			bool wasAlive = player.hitPoints > 0;
			player.hitPoints = value;
			if(wasAlive && value <= 0) {
				LevelControl.instance.GameStatusChange(GameStatus.Failed);
			}
		}
	}
}
