/*
 * Logs the list size at start, then each frame a random index below Count, or 0 when empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum movePos {N,L,M,R}

[System.Serializable]
public class How : MonoBehaviour 
{
	public List<int> gameO;
	
	public How()
	{
		gameO = new List<int>();
	}
	
	public virtual void Start()
	{
		print(gameO.Count);
	}
	
	public virtual void Update()
	{
		print(UnityEngine.Random.Range(0,gameO.Count));
	}
}
