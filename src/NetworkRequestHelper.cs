/*
 * Runs WWW GET and POST requests as coroutines on a host object that is created on first use and
 * kept across scenes, then passes the result to a callback. Each public method builds the request
 * and starts one of the two WaitForComplete coroutines, which check isDone once per frame. The
 * Action<string> overloads pass the error text in place of the body. The Action<bool, string>
 * overloads add a success flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkRequestHelper : MonoBehaviour
{
    #region(Синглтон-помощник для запросов, живущий между сценами)
    private static NetworkRequestHelper _instance;

    /// <summary>
    /// First access creates a GameObject that survives scene loads, so the static methods work
    /// without placing the component in a scene.
    /// </summary>
    public static NetworkRequestHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                var gameObject = new GameObject("_RequestHelper");
                DontDestroyOnLoad(gameObject);
                _instance = gameObject.AddComponent<NetworkRequestHelper>();
            }
            return _instance;
        }
    }
	#endregion

	#region(Кривые-косые запросы)
    public static void Post(string url, Dictionary<string, string> parameters, Action<string> onComplete)
    {
        var form = new WWWForm();
        // Each dictionary entry becomes one form field. Giving WWW a form makes it send a POST.
        foreach (var parameter in parameters)
        {
            form.AddField(parameter.Key, parameter.Value);
        }
        var www = new WWW(url, form);
        Instance.StartCoroutine(WaitForComplete(www, onComplete));
    }
    public static void Post(string url, Dictionary<string, string> parameters, Action<bool, string> onComplete)
    {
        var form = new WWWForm();
        foreach (var parameter in parameters)
        {
            form.AddField(parameter.Key, parameter.Value);
        }
        var www = new WWW(url, form);
        Instance.StartCoroutine(WaitForComplete(www, onComplete));
    }

    public static void Get(string url, Action<string> onComplete)
    {
        var www = new WWW(url);
        Instance.StartCoroutine(WaitForComplete(www, onComplete));
    }
    static IEnumerator WaitForComplete(WWW www, Action<string> onComplete)
    {
        while (!www.isDone)
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            if (onComplete != null)
                onComplete(www.error);
        }
        else if (onComplete != null)
        {
            // A U+FEFF byte-order mark is removed from the body so it does not appear in front of
            // the returned text.
            var encodedString = www.text.Replace('\uFEFF'.ToString(), string.Empty);
            onComplete(encodedString);
        }
    }

    public static void Get(string url, Action<bool, string> onComplete)
    {
        var www = new WWW(url);
        Instance.StartCoroutine(WaitForComplete(www, onComplete));
    }

    static IEnumerator WaitForComplete(WWW www, Action<bool, string> onComplete)
    {
        while (!www.isDone)
        {
            yield return null;
        }
        // A null callback is allowed: the request still runs, but nothing is reported. Unlike the
        // string overload, errors are not logged here.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (onComplete != null)
                onComplete(false, www.error);
        }
        else if (onComplete != null)
        {
            var encodedString = www.text.Replace('\uFEFF'.ToString(), string.Empty);
            onComplete(true, encodedString);
        }
    }
    #endregion
}
