/*
 * Keeps one AdsControl_party alive across scene loads and passes ad requests to the Service
 * component on the main camera.
 */
using UnityEngine;

public class AdsControl_party : MonoBehaviour {
    private static AdsControl_party _instance;

    protected AdsControl_party() { }


    /// <summary>
    /// Null until the first instance's Awake has run.
    /// </summary>
    public static AdsControl_party Instance {
        get {
            return _instance;

        }

    }

    void Awake()
    {
        // The count includes this object, so any later copy destroys its own GameObject and the
        // first stays as _instance.
        if (FindObjectsOfType(typeof(AdsControl_party)).Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

    }

    public void showAds()
    {
        // Requires a camera tagged MainCamera that carries a Service component.
        Camera.main.GetComponent<Service>().CallShowAds();
    }

    public void ShowBanner()
    {

    }

    public void HideBanner()
    {

    }


}
