/// <summary>
/// One entry of DialogConfig's dialogSlot list, holding a single text string.
/// </summary>
[System.Serializable]
public class DialogSlot
{
	public string text;
}
