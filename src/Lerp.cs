using UnityEngine;

// Scrolls the background down while playing, as Balik moves it back up.
public class Lerp : MonoBehaviour {
    public GameObject pindah;
    private Vector3 starPos;
    private Vector3 endos;
    public float jarak;
	public float lerpTime;
	private float currentTime;

	void Start () {
		starPos = pindah.transform.position;
        endos = pindah.transform.position + Vector3.down * jarak;
	}

	void Update () {
        currentTime += Time.deltaTime;
		pindah.transform.position = Vector3.Lerp(starPos,endos,currentTime/lerpTime);
	}
}
