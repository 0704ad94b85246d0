/// <summary>
/// One entry of CarConfig's carSlot list: a name and six float values.
/// </summary>
[System.Serializable]
public class CarSlotConfig
{
	public string carName;
	public float carSpeed, carASpeed, carFuel, carWeight, carADrag, carNDrag;
}
