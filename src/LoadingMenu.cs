/*
 * Loading screen that picks its background from the saved current mode each time it is enabled. It
 * cycles the label through "Loading" with zero to three dots every quarter second. Seek jumps the
 * loading_ani animation to a normalized time on layer 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingMenu : MonoBehaviour
{
    [SerializeField] List<Transform> waypoints;
    [SerializeField] Transform player;
    [SerializeField] public Animator ani;
    [SerializeField] Image backGroundImage;
    [SerializeField] Text loadingText;
    [SerializeField] Sprite[] backGroundSprites;

    public void OnEnable()
    {
        // CurrentMode defaults to 0; backGroundSprites needs an entry for every saved mode index.
        backGroundImage.sprite = backGroundSprites[PlayerPrefs.GetInt("CurrentMode", 0)];
        StartCoroutine(LoadingText());
    }

    public void Active()
    {
        
    }

    public void Seek(float time)
    {
        ani.Play("loading_ani", 0, time);
    }


    IEnumerator LoadingText()
    {
        int i = 0;
        string[] text = { "Loading", "Loading.", "Loading..", "Loading..." };
        while (true)
        {
            loadingText.text = text[i];
            i++;
            // Wrapping after the fourth string keeps the loop going until the object is disabled,
            // which stops its coroutines.
            if (i == text.Length)
                i = 0;

            yield return new WaitForSeconds(0.25f);
        }
    }
}
