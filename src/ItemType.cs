/// <summary>
/// Kinds of pickup: AK and DE, with Weapon's values, then Fuel.
/// </summary>
public enum ItemType
{
	AK,
	DE,
	Fuel
}
