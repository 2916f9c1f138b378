/// <summary>
/// Sound clips, in the order of SoundManager's clip list.
/// </summary>
public enum SFX
{
    notUnlocked,
    getNewHint,
    monster,
    buttonPlay,
    swipe,
    popupShow,
    clickSFX,
    start,
    theme,
    levelup,
    win
}
