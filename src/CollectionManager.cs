using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Переносит коллекцию из конфига в коллекцию сохранений при запуске приложения. Проставлять только один общий коллекшн менеджер, на обеих длц он общий
/// </summary>
public class CollectionManager : MonoBehaviour {
    public string _itemsSave;

    public static string _SearchText;

    void Awake()
    {

        try {
            // Items stays unassigned when the text does not parse, so readers of
            // CollectionManagerBase.Items must allow for null.
            CollectionManagerBase.Items = JsonMapper.ToObject<List<CollectionItem>>(_itemsSave);
        } catch (Exception) {
            Debug.Log("Can't parse json. Did you add ay items?");
            return;
        }
    }
}
