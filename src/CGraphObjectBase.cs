/// <summary>
/// The base of the parts of a graph (nodes and links).
/// </summary>
public class CGraphObjectBase : CObjectBase
{
}
