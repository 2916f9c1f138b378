/*
 * Keeps one instance across scene loads that sets up Firebase Analytics and reports gameplay
 * events and time spent per scene. StartCounting begins a per-frame timer keyed by scene name.
 * StopCounting ends it, after which the timer coroutine logs the accumulated duration. The Log
 * methods send single events or set user properties directly.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using UnityEngine;

public class FireBaseManager : MonoBehaviour
{


    private class CounterDetail
    {
        public IEnumerator counter;
        public string sceneName;
        public bool isCounting;

        public CounterDetail(string name)
        {
            this.sceneName = name;
        }
    }
    public static FireBaseManager Instance
    {
        get;
        set;
    }

    private Dictionary<string, CounterDetail> sceneCounterDict;
    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    void Awake()
    {
        // Later instances skip setup and leave Instance pointing at the first one.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
            Init();
        }
    }

    private void Init()
    {
        sceneCounterDict = new Dictionary<string, CounterDetail>();

        // Analytics is configured only if the dependency check reports Available; otherwise an
        // error is logged and no setup runs.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    #region EVENT
    public void StartCounting(string scene)
    {
        // A scene already being timed is ignored, so a second start does not reset its clock.
        if (!sceneCounterDict.ContainsKey(scene))
        {
            Debug.Log("START: " + scene);

            CounterDetail currentScene = new CounterDetail(scene);
            currentScene.isCounting = true;
            currentScene.counter = Count(currentScene);
            sceneCounterDict.Add(scene, currentScene);
            StartCoroutine(currentScene.counter);
        }
    }

    public void StopCounting(string scene)
    {

        if (sceneCounterDict.ContainsKey(scene))
        {
            Debug.Log("STOP: " + scene);
            // Clearing the flag, not stopping the coroutine, is what ends timing. Count still
            // holds this CounterDetail after the key is removed and logs on its next frame.
            // Removing the key lets the same scene be timed again at once.
            sceneCounterDict[scene].isCounting = false;
            sceneCounterDict.Remove(scene);
        }
    }

    IEnumerator Count(CounterDetail scene)
    {
        float timer = 0f;
        while (scene.isCounting)
        {
            // Uses scaled delta time, so frames with Time.timeScale at 0 add nothing. For example,
            // 120 frames at 1/60 s log 2.
            timer += Time.deltaTime;
            yield return null;
        }
        LogStayOnScene(scene.sceneName, timer);

    }

    // Handle initialization of the necessary firebase modules:
    void InitializeFirebase()
    {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        Debug.Log("Set user properties.");
        // Set the user's sign up method.
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod,
          "Google");
        // Set the user ID.
        FirebaseAnalytics.SetUserId("uber_user_510");
    }

    public void LogStayOnScene(string scene, float time)
    {
        Debug.Log("STAY: " + scene + "   " + time);
        FirebaseAnalytics.LogEvent("STAY_ON_SCENE", new Parameter[]
        {
                new Parameter("Scene_Name",scene) ,
                new Parameter("Duration",time)
        });
    }

    public void LogPressPlay(int level)
    {
        Debug.Log("LOG PRESS PLAY");
        FirebaseAnalytics.LogEvent("EVENT_PRESS_PLAY",new Parameter[]
        {
            new Parameter("Level",level )
        });
    }

    public void LogUseHint(int level)
    {
        Debug.Log("LOG USE HINT");
        FirebaseAnalytics.LogEvent("EVEN_USE_HINT", new Parameter[]
        {
            new Parameter("Level", level)
        });
    }

    public void LogLevel(Mode mode, int level)
    {
        // The property name is the mode's enum name, and its value is the level number as text.
        FirebaseAnalytics.SetUserProperty(mode.ToString(), level.ToString());
    }
    #endregion
}
