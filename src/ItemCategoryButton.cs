using UnityEngine;
using UnityEngine.UI;

public class ItemCategoryButton : MonoBehaviour {

	public GameObject[] allPanels;
	public GameObject curPanel;
	public GameObject scrollBox;

	public AudioClip clickSound;
	private AudioSource audioS;

	// Use this for initialization
	void Start () {
		audioS = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void buttonPress() {
		curPanel.SetActive(true);
		// The ScrollRect must point at the newly shown panel, or it keeps scrolling the hidden
		// one.
		scrollBox.GetComponent<ScrollRect>().content = curPanel.GetComponent<RectTransform>();  // Correct RectTransform on ScrollRect's Content
		for(int a=0;a<allPanels.Length;a++) {
			// curPanel may be in allPanels; it is skipped so it stays active.
			if(allPanels[a] != curPanel) {
				allPanels[a].SetActive(false);
			}
		}

		audioS.PlayOneShot(clickSound);	// Bop Sound
	}
}
