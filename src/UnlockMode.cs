/*
 * Shows which of four extra modes are unlocked and lets the player buy one with coins. Unlock
 * state is kept in PlayerPrefs under ModeUnlocked plus the mode name, and coins under Coin with a
 * default of 200. SetInfor fills the unlock popup and stores modeIndex, which ResetInf and
 * DoUnlock then use. A successful purchase closes the popup and runs CheckUnlock again to refresh
 * the lock overlays.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockMode : MonoBehaviour
{
	public Text coinText;
	public Text modeText;
	public Text priceText;

	public Button unlockBtn;

	public Image lockPreview;

	public GameObject[] lockBG;
	public GameObject[] progressText;

	public Sprite[] lockImg;

	public int[] pricesMode;

	private int modeIndex;

	public GameObject lockModeMenu;
	public MainMenu mainMenu;
	private string[] mode = {
		"ICE FLOOR",
		"DARKNESS",
		"TRAP",
		"TIME ATTACK"
	};

	public static UnlockMode Instance { get; set; }

	private void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		CheckUnlock();
	}

	public void CheckUnlock()
	{
		// lockBG[i], progressText[i] and mode[i] must line up, so lockBG may hold at most four
		// entries and progressText at least as many.
		for (int i = 0; i < lockBG.Length; i++)
		{
			if (PlayerPrefs.GetInt("ModeUnlocked" + mode[i]) == 1)
			{
				lockBG[i].SetActive(false);
				progressText[i].SetActive(true);
			}
			else
			{
				lockBG[i].SetActive(true);
				progressText[i].SetActive(false);
			}
		}
	}

	public void SetInfor(int index)
	{
		int coin = PlayerPrefs.GetInt("Coin", 200);
		coinText.text = "" + coin;
		modeText.text = "to unlock " + mode[index] + " mode";
		priceText.text = ""+pricesMode[index];
		lockPreview.sprite = lockImg[index];
		modeIndex = index;
	}

	public void ResetInf()
	{
		SetInfor(modeIndex);
	}

	public void DoUnlock()
    {
        int coin = PlayerPrefs.GetInt("Coin", 200);
        // With too few coins, UnlockedCoin is set to 1 and the shop opens instead of unlocking the
        // mode.
        if(coin >= pricesMode[modeIndex])
        {
            PlayerPrefs.SetInt("Coin", coin-pricesMode[modeIndex]);
            PlayerPrefs.SetInt("ModeUnlocked" + mode[modeIndex], 1);
            CancelUnlock();
            CheckUnlock();
        }
        else
        {
            PlayerPrefs.SetInt("UnlockedCoin", 1);
            mainMenu.ShowShop();
        } 
    }

	public void CancelUnlock()
	{
		HidePopupUnlock();
	}

	private void HidePopupUnlock()
	{
		SoundManager.Instance.PlaySFX(SFX.popupShow);
		lockModeMenu.GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke("DisablePopupUnlock",0.7f);
	}

	private void DisablePopupUnlock(){
		lockModeMenu.SetActive(false);
	}
}
