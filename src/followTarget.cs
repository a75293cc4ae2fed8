/*
 * Positions a UI element relative to a target. A title follows a 3D target: its main-camera
 * viewport point is converted into UI-camera space and raised by offset. Arrows sit at the centre
 * of the target's widget bounds (arrowOnGUI) or at its projected 3D position (arrowOn3D), with the
 * child shifted by offsetVector. Titles update every frame; arrows update only after showArrow
 * sets updateArrow.
 */
using UnityEngine;

public class followTarget : MonoBehaviour {
	[SerializeField]
	private Camera UICamera;
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private Transform target;
	private Transform targetOnGUI;
	[SerializeField]
	private float offset;
	[SerializeField]
	private Vector3 offsetVector;
	private Bounds bounds;
	private bool updateArrow;
	
	public enum type{
		title,
		arrowOnGUI,
		arrowOn3D
	}
	[SerializeField]
	private type Type;
	
	void Start () {	
		getBounds();
	}
			
	void Update () {
		if(Type != type.title && updateArrow){
			followTargetMethod();
		} else if(Type == type.title){
			followTargetMethod();
		}
	}
	
	[ContextMenu ("Set position")]
	void follow () {
		getBounds();
		followTargetMethod();
	}
	
	void followTargetMethod(){
		if(Type == type.title){
			// A title is not moved while its label is fully transparent.
			if(label.alpha != 0.0f){
				Vector3 cameraPosition = Camera.main.WorldToViewportPoint(target.position);
				transform.position = new Vector3(this.UICamera.ViewportToWorldPoint(cameraPosition).x,this.UICamera.ViewportToWorldPoint(cameraPosition).y + offset,0);
			}
		} else if(Type == type.arrowOnGUI){
			// bounds are only taken in Start, follow and showArrow, so a GUI arrow does not track
			// a target that moves later.
			transform.position = new Vector3(bounds.center.x, bounds.center.y,0);
			transform.GetChild(0).localPosition = offsetVector;
		} else if(Type == type.arrowOn3D){
			Vector3 cameraPosition = Camera.main.WorldToViewportPoint(target.position);
			transform.position = this.UICamera.ViewportToWorldPoint(cameraPosition);
			// z is forced to 0 so the element stays on the UI plane.
			transform.position = new Vector3(transform.position.x, transform.position.y,0);
			transform.GetChild(0).localPosition = offsetVector;
		}
	}
	
	[ContextMenu ("Set label")]
	void GetLabel () {
		label = GetComponent<UILabel>();
	}
	
	void getBounds(){
		bounds = NGUIMath.CalculateAbsoluteWidgetBounds(target.transform);
	}
	
	/// <summary>
	/// After the reset to identity, the x and y angles are 0, so rotation sets an absolute z angle
	/// in degrees rather than adding to the previous turn.
	/// </summary>
	public void showArrow (Vector3 offset, int rotation,Transform arrowTarget, followTarget.type arrowType){
		this.offsetVector = offset;
		transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(this.transform.rotation.eulerAngles.x, this.transform.rotation.eulerAngles.y, rotation));
        target = arrowTarget;
        getBounds();
        startUpdatingArrow();
        this.Type = arrowType;
	}
	
	void startUpdatingArrow(){
		updateArrow = true;
	}
	
	void stopUpdatingArrow() {
		Debug.Log("GGG");
		updateArrow = false;
	}
}
