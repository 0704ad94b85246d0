/// <summary>
/// One entry of EnemyConfig's carSlot list: two strings and seven float values.
/// </summary>
[System.Serializable]
public class EnemySlotConfig
{
	public string carName, carType;
	public float carSpeed, carASpeed, carWeight, carADrag, carNDrag, carCost, carScore;
}
