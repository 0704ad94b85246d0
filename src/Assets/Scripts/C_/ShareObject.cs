/// <summary>
/// Serializable holder of six public string fields: ID, Description, Link, Name, Picture and
/// Caption.
/// </summary>
[System.Serializable]
public class ShareObject
{
	public string ID, Description, Link, Name, Picture, Caption;
}
