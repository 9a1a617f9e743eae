/*
 * Sends Unity Analytics custom events: a Launch event and a scene-load listener once per run, an
 * Exit event on quit, and Leave and SessionTime events when they are called. The first instance
 * becomes the static instance. The static launched flag stops later Awake calls from adding more
 * listeners or launches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GAManager : MonoBehaviour
{
    /// <summary>
    /// Основной класс аналитического сервиса;
    /// Осуществляет сбор аналитики в течение игры;
    /// </summary>
    #region(инициализация)
    private float time;
    public static GAManager instance;
    // Set by the first Awake of a run: the listener and Launch once per run, not once per scene.
    private static bool launched;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        if (launched)
            return;
        launched = true;
        // The lambda is subscribed once and never removed. It reports only when the active scene's
        // build index is above 4, checked on the active scene, while the name it sends comes from
        // the loaded scene x.
        SceneManager.sceneLoaded += (x, y) =>
        {
            if (SceneManager.GetActiveScene().buildIndex > 4)
            {
                Analytics.CustomEvent("SceneLoaded", new Dictionary<string, object>
                {
                {"Scene",  x.name},
                 });
            }
        };
        //Запуск игры
        LaunchGame();
    }
    #endregion

    #region(Выход из игры, внутриигровой и глобальный)
    private void OnApplicationQuit()
    {
        Analytics.CustomEvent("Exit", new Dictionary<string, object>
        {
            {"scene", SceneManager.GetActiveScene().name},
        });

        // Quitting from a scene with build index above 4 also records a Leave event for that
        // scene.
        if (SceneManager.GetActiveScene().buildIndex > 4)
        {
            LeaveLevel();
        }
    }
	#endregion

	#region(Воспроизведение внутриигрового времени)
    public void SendLevelTime()
    {
        // time is private and not assigned in this class, so it stays 0 and res equals the time
        // since the level loaded. The event key is the scene name itself.
        float res = Time.timeSinceLevelLoad - time;
        Analytics.CustomEvent("SessionTime", new Dictionary<string, object>
        {
            {SceneManager.GetActiveScene().name, res},
        });
    }
    public void LaunchGame()
    {
        Analytics.CustomEvent("Launch", new Dictionary<string, object>
        {
            {"launch", true},
        });
    }
    public void LeaveLevel()
    {
        Analytics.CustomEvent("Leave", new Dictionary<string, object>
        {
            {"scene", SceneManager.GetActiveScene().name},
        });
    }
    #endregion

}
