/*
 * A note that scores one point when touched or when an "auto" collider enters it. Both paths play
 * its sound and spawn epek at the note's position and rotation. The touch path also turns off its
 * collider and destroys the note three seconds later.
 */
using UnityEngine;
using System.Collections;

public class FixNote : MonoBehaviour {
    private AudioSource notePiano;

    private BoxCollider boxCollider;

    public GameObject epek;
    private int scoreToAdd = 1;

    // Use this for initialization
    void Start()
    {
        notePiano = GetComponent<AudioSource>();
        boxCollider = GetComponent<BoxCollider>();
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnTouchDown()
    {
        notePiano.Play();
        // Turning the collider off first stops further triggers on this note during the
        // three-second wait.
        boxCollider.enabled = false;
        StartCoroutine(DestroyLater());
        ScoreManager.AddPoints(scoreToAdd);
        Instantiate(epek, transform.position, transform.rotation);

    }

    IEnumerator DestroyLater()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {

        // This path leaves the collider on and keeps the note, so each entry scores again.
        if (other.tag == "auto")
        {
            notePiano.Play();
            ScoreManager.AddPoints(scoreToAdd);
            Instantiate(epek, transform.position, transform.rotation);
        }
    }
}
