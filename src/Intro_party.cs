/*
 * After a 3.5-second delay from scene start, empties the saved "Lname" preference and loads the
 * scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Intro_party : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine("CountTo");
    }

    IEnumerator CountTo()
    {
        yield return new WaitForSeconds (3.5f);
        PlayerPrefs.SetString ("Lname", string.Empty);
        SceneManager.LoadScene (1);
    }
}
