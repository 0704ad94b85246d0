/*
 * Keeps one persistent instance across scene loads: the first Awake marks it DontDestroyOnLoad and
 * records it, and later copies only disable themselves. Start loads the profile, and the
 * properties read straight from DataManager's static fields.
 */
using System;

[Serializable]
public class InfoManager : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	private static InfoManager instance;

	public PlayerProfile playerProfile { get { return DataManager.player; } }

	public CarProfile carProfile { get { return DataManager.carP; } }

	public CarConfig carConfig { get { return DataManager.carConfig; } }

	public EnemyConfig enemyConfig { get { return DataManager.enemyConfig; } }

	public DialogConfig dialogConfig { get { return DataManager.dialogConfig; } }

	private void Awake()
	{
		if (instance != null)
		{
			enabled = false;
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	private void Start()
	{
		DataManager.LoadProfile();
	}
}
