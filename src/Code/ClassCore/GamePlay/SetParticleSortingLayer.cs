/*
 * Puts either the particle system's renderer or the plain renderer into the named sorting layer on
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class SetParticleSortingLayer : MonoBehaviour 
{
	public string sortingLayerName;
	public bool particle = true;
	
	public void Start () 
	{
		if(particle == true) particleSystem.renderer.sortingLayerName = sortingLayerName;
		else renderer.sortingLayerName = sortingLayerName;
	}
}
