/*
 * Moves pindah from where it started up by jarak, spreading the move over lerpTime seconds.
 * Capping currentTime keeps it at the end position.
 */
using UnityEngine;

public class Balik : MonoBehaviour {

    public GameObject pindah;
    private Vector3 startPos;
    private Vector3 endPos;

    public float jarak;

	public float lerpTime;
    
	private float currentTime;
    private bool keyHit;

	// Use this for initialization
	void Start () {   
		startPos = pindah.transform.position;
        endPos = pindah.transform.position + Vector3.up * jarak;
	}


	// Update is called once per frame
	void Update () {
		keyHit = true;
        
        if (keyHit)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= lerpTime)
            {
				currentTime = lerpTime;
            }
        }
   
        // For example, with lerpTime 2, one second in gives perc 0.5, so the object sits halfway
        // up.
        float perc = currentTime/lerpTime;
		pindah.transform.position = Vector3.Lerp(startPos,endPos,perc);

	}
}
