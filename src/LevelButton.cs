/*
 * Runs one numbered tile in the level grid. The owning menu calls Clear to reset the tile to a
 * hidden, locked state, then SetUp to fill it for a mode. Select later sends the stored mode and
 * level back to that menu, or plays a locked sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    [SerializeField] int levelIndex;
    [SerializeField] Mode mode;

    [SerializeField] Sprite lockSprite;
    [SerializeField] Sprite[] btnSprite;

    [SerializeField] Image btnImage;
    [SerializeField] Text levelText;

    LevelSelectionMenu levelMenu;
    bool isUnlocked;

    [SerializeField] Color[] colors;

    private void Start()
    {
        
    }

    /// <summary>
    /// A locked tile keeps what Clear left (lock sprite, empty label, white) but is still shown. An
    /// unlocked tile gets the mode's sprite and number, tinted by the mode's color when passed and
    /// yellow when not. The mode is cast to int to index colors and btnSprite.
    /// </summary>
    public void SetUp(Mode mode, int level, LevelSelectionMenu levelMenu, bool isUnlocked, bool isPassed)
    {
        this.mode = mode;
        this.levelMenu = levelMenu;
        levelIndex = level;

        if (isUnlocked) {
            btnImage.sprite = GetSprite(mode);
            levelText.text = level.ToString();
            if (isPassed)
            {
                btnImage.color = colors[(int)mode];
                levelText.color = colors[(int)mode];
            }
            else
            {
                btnImage.color = Color.yellow;
                levelText.color = Color.yellow;
            }
        }
        this.isUnlocked = isUnlocked;
        this.gameObject.active = true;
    }

    public void Clear()
    {
        btnImage.sprite = lockSprite;
        levelText.text = "";
        btnImage.color = Color.white;
        levelText.color = Color.white;
        this.gameObject.active = false;
    }

    Sprite GetSprite(Mode mode)
    {
        return btnSprite[(int)mode];
    }

    public void Select()
    {
        // isUnlocked is set only in SetUp, so a tile that was never set up counts as locked.
        if (isUnlocked)
        {
            levelMenu.SelectLevel(mode, levelIndex);
        }
        else
            SoundManager.Instance.PlaySFX(SFX.notUnlocked);
    }
}
