using UnityEngine;

// Sends OnTouchDown to the object under a tap; a touch counts as the mouse.
public class TouchInput : MonoBehaviour {
    private RaycastHit hit;

	void Update () {
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
            hit.transform.gameObject.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
        }
	}
}
