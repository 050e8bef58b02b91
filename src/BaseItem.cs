/// <summary>
/// A cake or add-on that can be locked; GameManager saves isLocked under itemName.
/// </summary>
[System.Serializable]
public class BaseItem
{
	public string itemName;
	public bool isLocked;
}
