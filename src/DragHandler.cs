using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	public GameObject rotateObject;

	private PointerEventData myData;

	public Vector2 deltaOfPointer = Vector2.zero;

	[Range(1,20)]
	public float speed = 1;

	public void OnDrag(PointerEventData Data)
	{
		myData = Data;
		OnDragUpdate();
	}

	public void OnBeginDrag(PointerEventData Data){
		myData = Data;
		OnDragUpdate ();
	}

	public void OnEndDrag(PointerEventData Data){
		myData = Data;
		OnDragUpdate ();
	}

	void OnDragUpdate(){
		//We set the gameobject that needs to be rotated to the rotateObject var
		if (rotateObject && myData != null) {

			// The offset accumulates across drags and is never reset, so the model keeps its angle
			// after release. Example: delta 10 px, deltaTime 0.02 and speed 5 add 1 degree.
			deltaOfPointer += myData.delta * Time.deltaTime * speed;
			//We set the rotation of the 3Dobject based on the delta of the drag on a axis
			rotateObject.transform.localEulerAngles = new Vector3 (deltaOfPointer.y ,- deltaOfPointer.x , 0);
		}
	}

}
