/*
 * Counts and tracks an object named "ParkCube" while it is inside this trigger. On entry it fades
 * every MasterAudio playlist down and plays a "help" voice for each non-null person in a waiting
 * list. The list comes from the ladder task or the throw-goods task, as isThrowThing selects. On
 * exit the playlists fade back up and the count and target are cleared.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AreaTrigger : MonoBehaviour {
	public int hitCount;
	public Transform target;
	public Task_LadderNode task_LadderNode;
	public bool isThrowThing;
	public Task_ThrowGoods task_ThrowGoods;
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "ParkCube"){
			hitCount++;
			target = other.transform;
			Debug.Log ("MasterAudio.PlaylistMasterVolume:" + MasterAudio.PlaylistMasterVolume);
			// A muted playlist is left muted; otherwise music drops to 0.2 over 2 seconds so the
			// voices are heard.
			if (MasterAudio.PlaylistMasterVolume > 0) {
				MasterAudio.FadeAllPlaylistsToVolume (0.2f, 2f);
			}
			if (isThrowThing == false ) {
				for(int i =0; i<task_LadderNode.getInList.Count;i++){					
					if (task_LadderNode.getInList [i] != null) {
						// Each list entry must carry a DancePeople component; adults and kids get
						// separate clips.
						if (task_LadderNode.getInList [i].GetComponent<DancePeople> ().iskids == false) {
							if (task_LadderNode.getInList [i].GetComponent<DancePeople> ().isMale == true) {
								// The integer overload excludes its upper bound, so this yields 0
								// or 1 and each male adult gets either clip with even odds.
								if (Random.Range (0, 2) == 1) {
									MasterAudio.PlaySound ("Help_Male1");
								} else {
									MasterAudio.PlaySound ("Help_Male2");
								}
							} else {
								MasterAudio.PlaySound ("Help_Female1");
							}
						} else {
							if (task_LadderNode.getInList [i].GetComponent<DancePeople> ().isMale == true) {
								MasterAudio.PlaySound ("Help_Malekid");

							} else {
								MasterAudio.PlaySound ("Help_Femalekid");
							}
						}
					} 
				}
			} else {
				
				// This branch never reads iskids, so children here get the adult clip for their
				// gender.
				for(int i =0; i<task_ThrowGoods.getInList.Count;i++){
					if (task_ThrowGoods.getInList [i] != null) {
						if (task_ThrowGoods.getInList [i].GetComponent<DancePeople> ().isMale == true) {
							if (Random.Range (0, 2) == 1) {
								MasterAudio.PlaySound ("Help_Male1");
							} else {
								MasterAudio.PlaySound ("Help_Male2");
							}
						} else {
							MasterAudio.PlaySound ("Help_Female1");
						}
					}
				}

			}
		}
	}
	private void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "ParkCube") {
			if (MasterAudio.PlaylistMasterVolume > 0) {
				MasterAudio.FadeAllPlaylistsToVolume (1f, 2f);
			}
			// target is cleared on any ParkCube exit, whatever hitCount still holds.
			hitCount--;
			target = null;
		}
	}
}
