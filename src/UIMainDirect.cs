/*
 * Switches the main menu panels and swaps sorting orders between views. On the home screen the
 * player and target sprites (4) sit beneath the background canvas (5) with particles at 6; in game
 * the sprites (9) sit above the canvas (0) with particles at 1. ShowHome and ShowGame both reset
 * ActiveShopAds to 0, which UIManager.ShowShop reads to re-enable the free-hint button.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UIMainDirect : MonoBehaviour
{
	public GameObject homeMenu;
	public GameObject modeMenu;
	public GameObject levelSelectMenu;
	public GameObject gameMenu;
	public GameObject player;
	public GameObject target;
	public Canvas bgCanvas;
	public ParticleSystem particle;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ShowMode()
	{
		modeMenu.SetActive(true);
		homeMenu.SetActive(false);
		levelSelectMenu.SetActive(false);
		// Init runs after the panel is activated; FindObjectOfType only returns active objects.
		FindObjectOfType<ModeSelectionMenu>().Init();
		AdsManager.Instance.HideBanner();

	}

	public void ShowHome()
	{
		player.GetComponent<SpriteRenderer>().sortingOrder = 4;
		target.GetComponent<SpriteRenderer>().sortingOrder = 4;
		bgCanvas.sortingOrder = 5;
		particle.GetComponent<Renderer>().sortingOrder = 6;
		homeMenu.SetActive(true);
		FindObjectOfType<MenuController>().Init();
		modeMenu.SetActive(false);
		gameMenu.SetActive(false);
		PlayerPrefs.SetInt("ActiveShopAds", 0);
		FindObjectOfType<MainMenu>().SetCoinText();
	}

	public void ShowLevelSelect()
	{
		levelSelectMenu.SetActive(true);
		modeMenu.SetActive(false);
	}

	public void ShowGame()
	{
		player.GetComponent<SpriteRenderer>().sortingOrder = 9;
		target.GetComponent<SpriteRenderer>().sortingOrder = 9;
		bgCanvas.sortingOrder = 0;
		particle.GetComponent<Renderer>().sortingOrder = 1;
		gameMenu.SetActive(true);
		levelSelectMenu.SetActive(false);
		GameDataController.Instance.CheckScreenSize();
		PlayerPrefs.SetInt("ActiveShopAds", 0);
	}
}
