using UnityEngine;

public class PlayerMovement : MonoBehaviour {
    // Units per scaled second, upward.
    public float speed;

	// Update is called once per frame
	void Update () {
        transform.position += Vector3.up * speed * Time.deltaTime;
	}

    // Ends the run: the player stops where it is.
    public void hasil(){
        enabled = false;
    }
}
