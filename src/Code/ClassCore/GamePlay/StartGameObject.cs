/*
 * Destroys its own GameObject as soon as Start runs.
 */
using UnityEngine;

[System.Serializable]
public class StartGameObject : MonoBehaviour {
	
	private GameObject[] gameObjectResources = new GameObject[30];
	
	public void Awake () {
	}

	public void Start () {
		Destroy(gameObject);
	}
}
