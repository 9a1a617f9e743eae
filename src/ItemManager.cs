/*
 * Spawns level pickups onto spawn points, which register themselves in the point lists.
 * GenerateAll finds the player and validates the prefab lists and counts. It then places keys,
 * heals and one collection item, and finally raises OnGeneratedAll. Placement picks random points
 * and drops occupied ones. After each spawn it removes nearby points from the same list, so items
 * keep a minimum spacing and the point lists are consumed as generation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemManager : MonoBehaviour {
    [Header("Prefab Arrays")]
    [SerializeField]
    public List<GameObject> Keys;

    [SerializeField]
    public List<GameObject> Heals;
    public GameObject CollectItem;

    [Range(0.1f, 10f)]
    public float KeyRange = 2f;

    [Range(0.1f, 3f)]
    public float HealRange = 1.5f;

    [Header("Counts")]
    [Range(1, 99)]
    [Tooltip("Количество ключей генерируемых на карте")]
    public int KeyCount = 1;

    [Range(1, 99)]
    [Tooltip("Количество хилок генерируемых на карте")]
    public int HealCount = 1;

    public event Action OnGeneratedAll;

    public LayerMask TakeLayerMask;
    [HideInInspector]
    public List<ItemPoint> KPoints;
    [HideInInspector]
    public List<ItemPoint> HPoints;
    [HideInInspector]
    public List<ItemPoint> CPoints;
    [HideInInspector]
    public bool CollectItemSpawned;
    [HideInInspector]
    public int SpawnedKeys;
    [HideInInspector]
    public int CheckedPoints = 0;
    [HideInInspector]
    public PlayerScript Player;


    public void GenerateAll()
    {
        Player = FindObjectOfType<PlayerScript>();
        // Any empty prefab list or non-positive count aborts all generation, including the
        // completion event.
        if (KeyCount <= 0 || HealCount <= 0 || Keys.Count <= 0 || Heals.Count <= 0)
        {
            Debug.LogError("Какой то массив с префабами ключей/хилок пуст, или указано число ключей <= 0");
        }
        else
        {
            GenerateItems(KPoints, Keys, KeyCount, KeyRange, typeof(KeyScript));
            SpawnedKeys++;
            GenerateItems(HPoints, Heals, HealCount, HealRange, typeof(HealScript));
            GenerateCollectionItem(CPoints);
            if (OnGeneratedAll != null)
                OnGeneratedAll();
        }
        
    }

    /// <summary>
    /// Spawns Count instances, cycling through the item prefabs in order: with 3 prefabs and Count
    /// 5, the indices used are 0, 1, 2, 0, 1. It stops early once no points remain, so fewer than
    /// Count items may appear.
    /// </summary>
    public void GenerateItems(IList<ItemPoint> points, IList<GameObject> items, int Count, float ItemRange, Type type)
    {
        var spawned = 0;
        var itemIndex = 0;
        if (points.Count == 0)
            return;
        while (spawned < Count)
        {
            if (points.Count == 0)
                return;
            var pointIndex = UnityEngine.Random.Range(0, points.Count);
            // A point can belong to several lists and shares one Occupied flag, so a point taken
            // by another list's item is dropped here rather than retried.
            if (points[pointIndex].Occupied)
            {
                points.RemoveAt(pointIndex);
                continue;
            }

            var item = (GameObject)Instantiate(items[itemIndex], points[pointIndex].CachedTransform.position, points[pointIndex].CachedTransform.rotation);
            points[pointIndex].Occupied = true;
            // With a positive range, this also removes the point just used, since its distance is
            // zero, along with every point closer than ItemRange.
            DeleteClosest(item.transform,points,ItemRange);
            spawned++;
            itemIndex++;
            if (itemIndex >= items.Count)
                itemIndex = 0;
        }
    }

    /// <summary>
    /// Compares squared distances to avoid a square root; decrementing i after RemoveAt keeps the
    /// element that shifts into slot i from being skipped.
    /// </summary>
    private void DeleteClosest(Transform source, IList<ItemPoint> points, float Range)
    {
        for (var i = 0; i < points.Count; i++)
        {
            if (AdditionalFunctionality.SqrDistanceTo(points[i].transform.position, source.position) < Range * Range)
            {
                points.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Places at most one collection item, chosen at random among config items whose ids are not
    /// yet in the collected save data. If none remain or the list is unset, the loop still ends at
    /// the first free point without spawning anything.
    /// </summary>
    public void GenerateCollectionItem(IList<ItemPoint> points)
    {
        var spawned = 0;
        while (spawned < 1)
        {
            if (points.Count == 0)
            {
                Debug.LogError("Точек меньше чем объектов, или генерация закончена");
                return;
            }
            var pointIndex = UnityEngine.Random.Range(0, points.Count);
            if (points[pointIndex].Occupied)
            {
                points.RemoveAt(pointIndex);
                continue;
            }

            if (CollectionManagerBase.Items != null)
            {
                var itemList = CollectionManagerBase.Items.Where(collectionItem => SaveManager.CollectedItems.All(pair => pair.Key != collectionItem.ItemId)).ToList();
                if (itemList.Count > 0)
                {
                    var collectItem = (GameObject) MonoBehaviour.Instantiate(this.CollectItem, points[pointIndex].transform.position,
                        points[pointIndex].transform.rotation);
                    var item = itemList[UnityEngine.Random.Range(0, itemList.Count)];
                    collectItem.GetComponent<CollectItemScript>().ItemId = item.ItemId;
                    points[pointIndex].Occupied = true;
                }
            }

            // This counts even when nothing was spawned; otherwise the same free point would be
            // picked again and the loop would never end.
            spawned++;
        }
    }  

}
