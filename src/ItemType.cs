/// <summary>
/// Kinds of item an Item_Amount can count; cash is the only one.
/// </summary>
public enum ItemType
{
	CASH
}
