/*
 * Reacts to trigger collisions on this object. A "note" ends the run by showing the result box and
 * the game-over panel and by freezing each "pause" background. A "Tempo" marker shows the star for
 * the current count. Three seconds later, unless game over is showing, it raises the time scale
 * and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class Auto : MonoBehaviour {
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject boox;

    private PlayerMovement pmov;
    public GameObject box;
    public GameObject GameOver;

    /// <summary>
    /// Static so the value survives the scene reload in SpeedUp; it counts how many tempo markers
    /// were passed, which picks the star.
    /// </summary>
    public static int count;
    // Use this for initialization
    void Start () {
        pmov = GetComponent<PlayerMovement>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Picks one star from count: 0 shows star1, 1 shows star2, 2 shows star3, and 3 or more shows
    /// star4, while a negative count shows none.
    /// </summary>
    void showStar()
    {
        if (count >= 3) {
            star4.SetActive(true);
        } else
        if (count == 2) {
            star3.SetActive(true);
        }else
        if (count == 1){
            star2.SetActive(true);
        }else
        if (count == 0){
            star1.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "note")
        {
            pmov.hasil();

            box.SetActive(true);

            // Time scale goes back to 1 here, which undoes any speed-up from earlier tempo
            // markers.
            Time.timeScale = 1;
            GameOver.SetActive(true);

            foreach (GameObject backGround in GameObject.FindGameObjectsWithTag("pause"))
            {
                backGround.GetComponent<Lerp>().enabled = false;

                backGround.GetComponent<BackGround>().boxaktif();
                backGround.GetComponent<BackGround>().lerpbalik();

            }

        }

        if (other.tag =="Tempo")
        {
            boox.SetActive(true);
            StartCoroutine(SpeedUp());
            showStar();

        }
    }

    IEnumerator SpeedUp()
    {
        yield return new WaitForSeconds(3);
        // Checked after the wait, so a note hit during those three seconds cancels the speed-up
        // and the reload.
        if (GameOver.activeSelf) yield break;
    
        // Time scale is global and survives the reload, so each marker adds 0.3 on top: starting
        // at 1, two markers give 1.6.
        Time.timeScale += 0.3f;
        Application.LoadLevel(Application.loadedLevel);
        count++;
       
    }
           

}
