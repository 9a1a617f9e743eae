/*
 * Keeps the player's settings and progress in one Data object. It is read from a JSON file in
 * persistentDataPath the first time SaveManager is used, exposed through static properties, and
 * written back whole by Save. Property setters change only memory, so callers must call Save to
 * persist changes. AddItem records a collected item by id and raises OnCollectionItemSaved with
 * whether the id was new.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class SaveManager
{
    static string _filename;
    static Data _data;

    static SaveManager()
    {
        _filename = Application.persistentDataPath + "/save.dat";
        // Floats are exported as doubles and doubles are imported as floats, so the float fields
        // in Data round-trip through JSON.
        JsonMapper.RegisterExporter<float>((v, w) => w.Write((double)v));
        JsonMapper.RegisterImporter<double, float>(value => (float)value);
        if (File.Exists(_filename))
        {
            using (var fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var sr = new StreamReader(fs))
            {
                // If parsing fails, the error is logged and control falls through to
                // CreateNewSave, which overwrites the file with defaults.
                try
                {
                    var content = sr.ReadToEnd();
                    _data = JsonMapper.ToObject<Data>(content);
                    return;
                }
                catch
                {
                    Debug.LogError("Failed to load");
                }
            }
        }
        // Reached both when the file is missing and after a failed load.
        Debug.Log("File doesn't exist");
        CreateNewSave();
    }

    static void CreateNewSave()
    {
        // Defaults are SFX 1.0, music 0.5 and sensitivity 0.8, which shows as about 0.78 on the
        // slider. NotificationRegistered stays false.
        _data = new Data();
        _data.CollectedItems = new Dictionary<string, bool>();
        _data.VolumeSfx = 1.0f;
        _data.VolumeMusic = 0.5f;
        _data.Sensitivity = 0.8f;
        _data.TutorialCompleted = false;
        _data.Rated = false;
        Save();
    }

    public static Dictionary<string, bool> CollectedItems
    {
        get
        {
            return _data.CollectedItems;
        }
        set
        {
            _data.CollectedItems = value;
        }
    }

    public static float VolumeSfx
    {
        get
        {
            return _data.VolumeSfx;
        }
        set
        {
            _data.VolumeSfx = value;
        }
    }

    public static float VolumeMusic
    {
        get
        {
            return _data.VolumeMusic;
        }
        set
        {
            _data.VolumeMusic = value;
        }
    }

    public static float Sensitivity
    {
        get
        {
            return _data.Sensitivity;
        }
        set
        {
            _data.Sensitivity = value;
        }
    }

    public static bool TutorialCompleted
    {
        get
        {
            return _data.TutorialCompleted;
        }
        set
        {
            _data.TutorialCompleted = value;
        }
    }

    public static bool NotificationRegistered
    {
        get
        {
            return _data.NotificationRegistered;
        }
        set
        {
            _data.NotificationRegistered = value;
        }
    }

    public static bool Rated
    {
        get
        {
            return _data.Rated;
        }
        set
        {
            _data.Rated = value;
        }
    }

    public static void Save()
    {
        // FileMode.Create truncates the file, so each Save replaces it with the current snapshot.
        using (var fs = new FileStream(_filename, FileMode.Create, FileAccess.Write, FileShare.None))
        using (var sw = new StreamWriter(fs))
        {
            var content = JsonMapper.ToJson(_data);
            sw.Write(content);
            Debug.Log("Saved");
        }
    }

    public static event Action<bool> OnCollectionItemSaved;

    public static void AddItem(CollectItemScript item)
    {

        // OnCollectionItemSaved is raised without a null check, so it needs a subscriber before
        // AddItem runs.
        if (item == null)
        {
            OnCollectionItemSaved(false);
            return;
        }
        // A duplicate id reports false and is not saved. A new id is stored with the value false
        // and saved before the event fires with true.
        if (CollectedItems.Any(pair => pair.Key == item.ItemId))
        {
            OnCollectionItemSaved(false);
            return;
        }
        else
        {
            CollectedItems.Add(item.ItemId, false);
            Save();
            OnCollectionItemSaved(true);
        }
    }

    class Data
    {
        public Dictionary<string, bool> CollectedItems;
        public float VolumeSfx;
        public float VolumeMusic;
        public float Sensitivity;
        public bool TutorialCompleted;
        public bool Rated;
        public bool NotificationRegistered;
    }
}
