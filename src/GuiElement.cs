using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;


public class GuiElement : MonoBehaviour
{
    public GameObject panelMain;
    private AudioSource audioM;
	
    public AudioClip swishSound; // uiSwish
    public AudioClip goodSound; // letsBegin

	// Use this for initialization
	void Start()
	{
        audioM = gameObject.GetComponent<AudioSource>(); // uiSounds audio manager
    }

    // Update is called once per frame
    void Update()
    {

	}

    /// <summary>
    /// Plays the swish through this object's AudioSource.
    /// </summary>
    public void playSwishSound() {
        audioM.PlayOneShot(swishSound); // uiSwish
    }

    /// <summary>
    /// Needs Start to have run first, because audioM is only set there.
    /// </summary>
    public void showMainMenu() {
        panelMain.SetActive(true);
        audioM.PlayOneShot(goodSound); // letsBegin
    }
}
