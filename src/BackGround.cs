/*
 * Handles a click on this background: it plays its sound, shows the game-over panel and box, stops
 * its Lerp motion, resets time scale, spawns prefab where the click ray hits, and calls hasil on
 * each "hancur" object. Auto and BoxOver also call boxaktif and lerpbalik from their note
 * handlers.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {
    private Lerp lerp;
    private Balik balik;

    private Ray ray;
    private RaycastHit hit;

    public GameObject prefab;
    public GameObject Box;
    public GameObject GameOver;
    public int speed;
    private AudioSource notePiano;
    // Use this for initialization
    void Start () {
        notePiano = GetComponent <AudioSource>();
        lerp = GetComponent<Lerp>();
        balik = GetComponent<Balik>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnMouseDown()
    {
        notePiano.Play();
        GameOver.SetActive(true);
        boxaktif();
        lerp.enabled = false;
        Time.timeScale = 1;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit)){
            // Spawns only while the left mouse button is held.
            if(Input.GetKey(KeyCode.Mouse0)){
                Instantiate(prefab, hit.point, Quaternion.identity);
            }
        }

        foreach (GameObject x in GameObject.FindGameObjectsWithTag("hancur"))
        {

            x.GetComponent<PlayerMovement>().hasil();   
            

        }
        
    }

    public void boxaktif(){
        Box.SetActive(true);
    }

    public void lerpmati(){
        lerp.enabled = false;
    }
    /// <summary>
    /// Enables Balik, which then moves its pindah object upward.
    /// </summary>
    public void lerpbalik(){
        balik.enabled = true;
    }
}
