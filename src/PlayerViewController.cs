/*
 * In the editor, while not playing, ExecuteInEditMode lets Update keep this object snapped to
 * PlayerPosition's position and rotation every frame; at runtime, Reposition copies a given
 * object's pose once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerViewController : MonoBehaviour {
	
	public GameObject PlayerPosition;

	void Start () {
	
	}
	

	void Update () {

		if(PlayerPosition != null && !Application.isPlaying){
		      	transform.position = PlayerPosition.transform.position;
        	
			      transform.rotation = PlayerPosition.transform.rotation;
			}

	}

	public void Reposition(GameObject pos){
		transform.position = pos.transform.position;
		transform.rotation = pos.transform.rotation;
	}

	
}
