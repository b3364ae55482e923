/// <summary>
/// Weapon choices AK and DE, valued 0 and 1, as in ItemType.
/// </summary>
public enum Weapon
{
	AK,
	DE
}
