/*
 * Loading screen that cycles its label through "Loading" with zero to three dots every 0.2
 * seconds, starting at Start. Allow hands control to the SceneLoader set in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingMenu2 : MonoBehaviour
{
    [SerializeField] Text loadingText;
    [SerializeField] SceneLoader sceneLoader;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadingText());
    }

    public void Allow()
    {
        sceneLoader.Allow();
    }
    IEnumerator LoadingText()
    {
        int i = 0;
        string[] text = { "Loading", "Loading.", "Loading..", "Loading..." };
        while (true)
        {
            loadingText.text = text[i];
            i++;
            if (i == text.Length)
                i = 0;

            yield return new WaitForSeconds(0.2f);
        }
    }
}
