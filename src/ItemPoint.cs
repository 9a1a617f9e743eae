/*
 * Spawn point that registers itself on Awake with the scene's item manager, in each list its flags
 * select. It also counts itself in CheckedPoints and can randomize its yaw. In the editor it is
 * drawn as a blue gizmo sphere.
 */
using UnityEngine;
public class ItemPoint : MonoBehaviour
{
    public bool Keys = true;
    public bool RandomYRotation = false;
    public bool CollectItems = false;
    public bool Heals = false;


    [HideInInspector]
    public ItemManager IManager;

    [HideInInspector]
    public bool ShowName;

    /// <summary>
    /// The item manager sets this when it spawns an item here; any other list that holds this point
    /// then drops it.
    /// </summary>
    [HideInInspector]
    public bool Occupied;

    private Transform _cachedTransform;
    public Transform CachedTransform
    {
        get { return _cachedTransform; }
    }
  
    // Use this for initialization
    void Awake () {
        _cachedTransform = transform;
        IManager = FindObjectOfType<ItemManager>();
        if (RandomYRotation)
            gameObject.transform.rotation = Quaternion.Euler(0, Random.Range(0, 359), 0);
        if (IManager != null)
        {
            IManager.CheckedPoints++;
            if (Keys)
                IManager.KPoints.Add(this);
            if (CollectItems)
                IManager.CPoints.Add(this);
            if (Heals)
                IManager.HPoints.Add(this);
            // A point with no flag set is never used by generation, so it is reported as an error.
            if (!Keys && !CollectItems && !Heals)
            {
                Debug.LogError(name + " НИЧЕГО не генерирует!!!");
            }
        }
    }

    void OnEnable()
    {

    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.1F);
    }
}
