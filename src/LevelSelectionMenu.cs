/*
 * Builds and refreshes the level grid. Init sizes the grid cells to the screen shape and creates a
 * pool of 100 buttons once. PrepareLevelList reuses that pool for a chosen mode, reads saved
 * unlock and pass flags from PlayerPrefs, and shows only that mode's heading. A tapped button
 * calls SelectLevel, which hands the mode and level to the scene's MenuController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionMenu : MonoBehaviour
{
    [SerializeField] GameObject levelBtnPrefab;
    [SerializeField] Transform levelHolder;

    [SerializeField] GameObject[] modeText;
    public GridLayoutGroup layoutSize;
    public List<LevelButton> listBtn = new List<LevelButton>();
    /// <summary>
    /// Level count per mode, indexed by the Mode value; each entry must stay at or below the 100
    /// pooled buttons.
    /// </summary>
    int[] modeTotalLevel = { 100, 100, 45, 100, 100, 100 };


    public void Init()
    {
        SetLayoutSize();
        // Init must run before Make, which indexes listBtn up to 99; each Init call adds 100 more
        // buttons.
        for (int i = 0; i < 100; i++)
        {
            listBtn.Add(GetButton());
        }
        AdsManager.Instance.ShowBanner();
    }

    private void OnEnable()
    {
        SoundManager.Instance.PlaySFX(SFX.swipe);
    }

    public void PrepareLevelList(Mode mode)
    {
        this.gameObject.active = true;
        Make(mode);
        for (int i = 0; i < modeText.Length; i++)
        {
            modeText[i].gameObject.active = false;
        }
        modeText[(int)mode].gameObject.active = true;
    }

    void Make(Mode mode)
    {
        // Moves the scroll content back to its origin so every list opens at the start.
        levelHolder.localPosition = Vector3.zero;
        listBtn[0].Clear();
        // Level 1 is always unlocked; its pass key is the mode name, " - ", the level number, then
        // "Passed".
        listBtn[0].SetUp(mode, 1, this, true, PlayerPrefs.GetInt(mode.ToString() + " - " + 1 + "Passed", 0) == 1);

        for (int i = 1; i < modeTotalLevel[(int)mode]; i++)
        {
            // Button i shows level i+1, so unlock flags are read from level 2 up to the mode
            // total; with a total of 45, buttons 45 to 99 are hidden by the next loop.
            bool unlocked = PlayerPrefs.GetInt(mode.ToString() + " - " + (i+1), 0) == 1;
            bool passed = PlayerPrefs.GetInt(mode.ToString() + " - " + (i + 1) + "Passed", 0) == 1;

            listBtn[i].Clear();
            listBtn[i].SetUp(mode, i+1, this, unlocked, passed);
        }

        for (int i = modeTotalLevel[(int)mode]; i < 100; i++)
        {
            listBtn[i].Clear();
        }
    }


    LevelButton GetButton()
    {
        LevelButton levelButton = Instantiate(levelBtnPrefab, levelHolder).GetComponent<LevelButton>();
        levelButton.Clear();

        return levelButton;
    }

    public void SelectLevel(Mode mode, int level)
    {
        FindObjectOfType<MenuController>().StartLevel(mode, level);
    }
    public void Close()
    {
        this.gameObject.active = false;
    }

    public void SetLayoutSize()
    {
        // Width over height; a 1080x1920 portrait screen gives 0.5625, which falls in the
        // 120-pixel band.
        float aspect = (float)Screen.width / Screen.height;
        if (aspect < 0.55f)
        {
            layoutSize.cellSize = new Vector2(100, 100);
        }
        else if (aspect < 0.57f)
        {
            layoutSize.cellSize = new Vector2(120, 120);
        }
        else if (aspect < 0.63)
        {
            layoutSize.cellSize = new Vector2(130, 130);
        }
        else
        {
            layoutSize.cellSize = new Vector2(100, 100);
        }
    }
}
