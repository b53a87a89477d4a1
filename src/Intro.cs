/*
 * Three seconds after start, fades this object's canvas group out over half a second, then
 * deactivates it.
 */
using DG.Tweening;
using UnityEngine;
 

public class Intro : MonoBehaviour
{
    void Start()
    {
        Invoke("intro", 3f);
    }
    void intro()
    {
        GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(intro_Complete);
    }
    void intro_Complete()
    {
        gameObject.SetActive(false);
    }
}
