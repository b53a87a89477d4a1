using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnONPlaying : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a MainCamera-tagged camera with Service.
        Camera.main.GetComponent<Service>().CallUIType();
        // Looked up by name; renaming TurnPlaying silently stops the load.
        Invoke("TurnPlaying", 4f);
    }

    public void TurnPlaying()
    {
        SceneManager.LoadScene("playing");
    }
}
