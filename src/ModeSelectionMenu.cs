/*
 * Shows the player's progress in each mode and opens the level list for a chosen mode. Init counts
 * passed levels per mode from PlayerPrefs and starts one animation per mode that fills its text
 * and image up to the passed share. SelectMode hands the chosen mode to LevelSelectionMenu and
 * switches to the level screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectionMenu : MonoBehaviour
{
    [SerializeField]
    private Text[] modeProgressText;
    [SerializeField]
    private LevelSelectionMenu levelMenu;
    // The amount of levels of each mode in order
    [SerializeField]
    private int[] modeTotalLevel = { 100, 100, 45, 100, 100, 100 };
    public Image[] progressImage;
    private bool isFirst = false;

    public void Init()
    {
        StringBuilder percent = new StringBuilder();
        // The loop runs over modeProgressText, so progressImage and modeTotalLevel need at least
        // as many entries, in Mode enum order.
        for (int modeIndex = 0; modeIndex < modeProgressText.Length; modeIndex++)
        {
            modeProgressText[modeIndex].text = "0%";
            progressImage[modeIndex].fillAmount = 0;

            int count = 0;
            for (int lv = 1; lv <= modeTotalLevel[modeIndex]; lv++)
            {
                // A level counts only when its "<Mode> - <level>Passed" key holds 1.
                bool isPassed = PlayerPrefs.GetInt(((Mode)modeIndex) + " - " + lv + "Passed", 0) == 1;
                if (isPassed)
                {
                    count++;
                }
            }
            StartCoroutine(ProgressAnim(modeProgressText[modeIndex], progressImage[modeIndex], count, modeTotalLevel[modeIndex]));
        }
    }

    IEnumerator ProgressAnim(Text progressText, Image progressImage, int count, int totalLevel)
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < count; i++)
        {
            // Advances one level per frame up to count, with the percentage truncated. For
            // example, 3 passed of 45 shows 2%, 4%, then 6%.
            int progress = (int)((float)(i + 1) / totalLevel * 100f);
            progressText.text = progress + "%";
            progressImage.fillAmount = (float)(i + 1) / totalLevel;
            yield return null;
        }
    }


    public void Close()
    {
        gameObject.active = false;
    }

    public void ShowBanner()
    {
        AdsManager.Instance.ShowBanner();
    }

    public void SelectMode(int mode)
    {
        levelMenu.PrepareLevelList((Mode)mode);
        AdsManager.Instance.HideBanner();
        FindObjectOfType<UIMainDirect>().ShowLevelSelect();
    }

    private void OnEnable()
    {
        // The first enable is silent, and every later enable plays the swipe sound.
        if (!isFirst)
        {
            isFirst = true;
        }
        else
        {
            SoundManager.Instance.PlaySFX(SFX.swipe);

        }
    }
}
