/// <summary>
/// One entry of IAPConfig's items list, holding an integer Credit.
/// </summary>
[System.Serializable]
public class IAPItem
{
	public int Credit;
}
