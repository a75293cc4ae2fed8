/// <summary>
/// What kind of definition a CObjectBase holds.
/// </summary>
public enum EObjectType
{
	Product,
	Program
}
