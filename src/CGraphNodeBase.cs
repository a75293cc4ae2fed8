/// <summary>
/// Stores a graph node's 2D position and an optional linked database object in a Hashtable: Load
/// reads x, y and a GUID string, and Save writes them back along with the runtime type name.
/// </summary>
public class CGraphNodeBase : CGraphObjectBase { 
    public CGraph parent;
    public UnityEngine.Vector2 position;
    public CObjectBase assignedObject;

    public CGraphNodeBase(CGraph parent) : base() {
        this.parent = parent;
    }

    public override void Load(System.Collections.Hashtable hashtable) {
        base.Load(hashtable);
        if (hashtable.ContainsKey("x")) {
            position.x = float.Parse(hashtable["x"].ToString());
        }
        if (hashtable.ContainsKey("y")) {
            position.y = float.Parse(hashtable["y"].ToString());
        }
        // A missing or non-string entry leaves assignedObject unchanged; a string is resolved
        // through the DataBase singleton.
        var id = hashtable["assignedObject"] as string;
        if (id != null) {
            assignedObject = DataBase.Instance().GetObjectWithGUID(new System.Guid(id));
        }
    }
    
    public override void Save(System.Collections.Hashtable hashtable) {
        base.Save(hashtable);
        hashtable["x"] = position.x;
        hashtable["y"] = position.y;
        // Records the concrete runtime type, so a subclass saves its own full name rather than
        // CGraphNodeBase.
        hashtable["class"] = GetType().ToString();
        if (assignedObject != null) {
            hashtable["assignedObject"] = assignedObject.GUID.ToString();
        }
    }
}
