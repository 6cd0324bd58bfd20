/*
 * Reacts to trigger collisions on this object. A "note" plays this object's sound, calls hasil,
 * shows the box and game-over panel, resets time scale to 1, and freezes each "pause" background.
 * A "Tempo" marker shows the star for the current count. After three seconds, unless game over is
 * showing, it adds 0.2 to time scale and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class BoxOver : MonoBehaviour {
    private AudioSource audioSource;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    public GameObject boox;

    /// <summary>
    /// Static, so the value outlives the scene reload in SpeedUp and selects the star, and it is
    /// kept apart from Auto's count.
    /// </summary>
    public static int count;
    private PlayerMovement pmov;
    public GameObject box;
    public GameObject GameOver;
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        pmov = GetComponent<PlayerMovement>();
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// For count 0 this shows star1, for 1 star2, for 2 star3, and for 3 or more star4.
    /// </summary>
    void showStar()
    {
        if (count >= 3)
        {
            star4.SetActive(true);
        }else
        if (count == 2)
        {
            star3.SetActive(true);
        }
        else
            if (count == 1)
            {
                star2.SetActive(true);
            }
            else
                if (count == 0)
                {
                    star1.SetActive(true);
                }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "note")
        {
            audioSource.Play();
            pmov.hasil();

            box.SetActive(true);

            Time.timeScale = 1;
            GameOver.SetActive(true);

           

            // Each "pause" object needs both Lerp and BackGround components, since GetComponent
            // results are used unchecked.
            foreach (GameObject backGround in GameObject.FindGameObjectsWithTag("pause"))
            {
                backGround.GetComponent<Lerp>().enabled = false;

                backGround.GetComponent<BackGround>().boxaktif();
                backGround.GetComponent<BackGround>().lerpbalik();

            }

        }

        if (other.tag == "Tempo")
        {
            boox.SetActive(true);
            StartCoroutine(SpeedUp());
            showStar();
        }
    }



    IEnumerator SpeedUp()
    {
        yield return new WaitForSeconds(3);
        // A note hit during the wait shows GameOver, which stops the speed-up here.
        if (GameOver.activeSelf) yield break;

        // Time scale carries over the reload, so two markers from 1 give 1.4.
        Time.timeScale += 0.2f;
        Application.LoadLevel(Application.loadedLevel);
        count++;

    }
}
