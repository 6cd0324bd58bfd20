using UnityEngine;

// Scrolls the background down while playing, as Balik moves it back up.
public class Lerp : MonoBehaviour {
    public GameObject pindah;
    private Vector3 startPos;
    private Vector3 endPos;
    public float jarak;
	public float lerpTime;
	private float currentTime;

	void Start () {
		startPos = pindah.transform.position;
        endPos = pindah.transform.position + Vector3.down * jarak;
	}

	void Update () {
        currentTime += Time.deltaTime;
		pindah.transform.position = Vector3.Lerp(startPos,endPos,currentTime/lerpTime);
	}
}
