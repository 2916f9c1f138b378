/*
 * Loads scenes asynchronously behind a loading screen and holds activation until the screen's
 * animation ends. LoadScene drives a progress bar and activates the scene itself. LoadScene2
 * prepares the scene and plays animations, but its activation waits for Allow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;
    [SerializeField]
    private LoadingMenu loadingMenu;
    [SerializeField]
    private Animator loadingAni;

    AsyncOperation async;

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public void LoadScene(string scene)
    {
        StartCoroutine(LoadlevelProgress(scene));
    }

    public void LoadScene2(string scene)
    {
        StartCoroutine(LoadLevel(scene));
    }

    IEnumerator LoadlevelProgress(string level)
    {
        loadingMenu.gameObject.active = true;

        yield return new WaitForSeconds(0.8f);

        loadingMenu.Active();

        AsyncOperation async = SceneManager.LoadSceneAsync(level, LoadSceneMode.Single);
        // This local handle is separate from the async field, so Allow does not affect this load.
        async.allowSceneActivation = false;

        float timer = 0;
        float realTime = 0;
        float rate = 7f;
        // Unity keeps progress at 0.9 while activation is held. rate = 7*(1-progress) shrinks as
        // loading advances: at progress 0 the bar gains dt/7 per frame, and at 0.5 it gains
        // dt/3.5.
        while (async.progress < 0.9f)
        {
            timer += Time.deltaTime / rate;
            rate = 7f * (1f - async.progress);


            realTime += Time.deltaTime;
            loadingMenu.Seek(timer);
            yield return null;
        }

        // Fills the rest of the bar at one unit per second, taking at most 1 s.
        while (timer < 1f)
        {
            timer += Time.deltaTime;

            realTime += Time.deltaTime;
            loadingMenu.Seek(timer);
            yield return null;
        }

        loadingMenu.ani.Play("loading_done_ani");
        // Waits 40/60 s, about 0.67 s, for the done animation before the scene switches.
        yield return new WaitForSeconds(40f / 60f);

        async.allowSceneActivation = true;


    }

    IEnumerator LoadLevel(string scene)
    {
        yield return new WaitForSeconds(0.27f);

        async = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
        async.allowSceneActivation = false;
        float timer = 0;

        while (async.isDone)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(1.7f);
        // Counts the 1.7 s already waited, so the next loop covers only the remainder up to 2 s.
        timer += 1.7f;
        loadingAni.Play("loading_ani2");

        while (timer < 2f)
        {
            timer += Time.deltaTime;

            yield return null;
        }

        loadingAni.SetTrigger("Active");


    }

    /// <summary>
    /// LoadScene2's coroutine must already have created the operation, otherwise async is null.
    /// </summary>
    public void Allow()
    {
        async.allowSceneActivation = true;
    }
}
