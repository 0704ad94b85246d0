/*
 * Obstacle cone that, on start, leaves its parent and moves onto z 0, keeping its x and y.
 */
using UnityEngine;

[System.Serializable]
public class ObjCone : MonoBehaviour {

	
	public virtual void Start () {
		transform.parent =null;
		
		int newLayer = 0;
		Vector3 layerPosition = transform.position;
		layerPosition.z = newLayer;
		transform.position = layerPosition;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
