/*
 * Lazily creates one scene-persistent Logger and keeps only its most recent messages in a rolling
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Logger : MonoBehaviour {
	private static Logger instance;

	private List<string> _messages = new List<string>();
	private int _width = 500;
	private int _height = 500;
	private int _maxMessages = 25;

	private Logger(){}

	public static Logger Instance
	{
		get
		{
			if(instance != null)
			{
				return instance;
			}

			instance = new GameObject("Logger").AddComponent<Logger>();
			DontDestroyOnLoad(instance.gameObject);

			return instance;
		}
	}

	public void Log(string message)
	{
		_messages.Add(message);

		// Only one message is dropped per call, so the list stays at most 25 long, oldest removed
		// first.
		if(_messages.Count > _maxMessages)
		{
			_messages.RemoveAt(0);
		}
	}

	public void Clear()
	{
		_messages = new List<string>();
	}
}
