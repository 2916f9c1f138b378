using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward popup: shows the title and amount and credits the coins at once.
/// </summary>
public class Rewarded : MonoBehaviour
{
    [SerializeField] Text titleText;
    [SerializeField] Text coinText;
    [SerializeField] MainMenu mainMenu;

    public void Active(string title, int coins)
    {
        gameObject.SetActive(true);
        titleText.text = title;
        coinText.text = "+" + coins;
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 200) + coins);
        mainMenu.SetCoinText();
    }
}
