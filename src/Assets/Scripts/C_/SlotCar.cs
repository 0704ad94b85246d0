/// <summary>
/// One entry of CarProfile's slotList: a car name, two flags and a cost, written back out by
/// GetXML.
/// </summary>
[System.Serializable]
public class SlotCar
{
	public string carName;
	public bool carUnlock, isUseCar;
	public int carCost;
}
