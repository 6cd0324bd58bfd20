/*
 * Destroys its own game object three seconds after it starts, in scaled game time.
 */
using UnityEngine;
using System.Collections;

public class Destroyyy : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartCoroutine(DestroyLater());
	}
	
    IEnumerator DestroyLater()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
