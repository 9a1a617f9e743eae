/*
 * Shared base for clickable pickups. Awake caches the level script, player, item manager,
 * colliders and audio source, and derived items call it from Start. Each frame, it shows the hand
 * effect while the player is in use range and the box collider is still enabled. A click in range
 * plays the pickup sound and then disables the colliders, the mesh renderer and the child particle
 * systems. The object stays in the scene but becomes inert.
 */
using UnityEngine;

public abstract class PickableItem : MonoBehaviour
{
    public bool RandomYRotation = false;
    public AudioClip AC;
    private AudioSource AS;
    protected PlayerScript Player;

    private Transform _cachedTransform;

    public Transform cachedTransform
    {
        get { return _cachedTransform; }
    }
    
    public ParticleSystem Hand;
    private BoxCollider Collider;
    private CapsuleCollider SecondCollider;
    protected ItemManager IManager;
    private LvlMainScript MS;

    public void Awake()
    {
        MS = FindObjectOfType<LvlMainScript>();
        _cachedTransform = transform;
        if (RandomYRotation)
            gameObject.transform.rotation = Quaternion.Euler(0, Random.Range(0, 359), 0);
        Player = FindObjectOfType<PlayerScript>();
        // Pickups other than heals play their sound through the level script's audio source.
        AS = MS.GetComponent<AudioSource>();
        IManager = FindObjectOfType<ItemManager>();
        Collider = GetComponent<BoxCollider>();
        SecondCollider = GetComponent<CapsuleCollider>();
    }

    public void Update()
    {
        if (Hand == null)
            return;
        // Compares squared distance with the squared use range to skip a square root.
        if (AdditionalFunctionality.SqrDistanceTo(cachedTransform.position, Player.CachedTransform.position) < Player.UseRange * Player.UseRange && gameObject.activeInHierarchy)
        {
            if (Collider.enabled)
            {
                if (!Hand.gameObject.activeInHierarchy)
                {
                    Hand.gameObject.SetActive(true);
                }
            }
            else
            {
                Hand.gameObject.SetActive(false);
            }
        }
        else if (Hand.gameObject.activeInHierarchy)
        {
            Hand.gameObject.SetActive(false);
        }  
        
    }

    public void OnMouseUpAsButton()
    {
        if (MS.Paused) return;
        RaycastHit cast;
        cast = new RaycastHit();
        var direction = cachedTransform.position - Player.CachedTransform.position;
        Physics.Raycast(Player.CachedTransform.position,direction, out cast, 5f, IManager.TakeLayerMask);
        if (Vector3.Distance(transform.position, Player.transform.position) < Player.UseRange)
        {
            if (AS != null && AC != null)
            {
                // Heal pickups play on the player's second audio source and keep Breathing set
                // until just before the clip ends, when OffSound clears it.
                if (GetComponent<HealScript>())
                {
                    Player.Breathing = true;
                    SoundManager.PlaySFX(Player.AS2, AC, false, 0f, SoundManager.GetVolumeSFX());
                    Invoke("OffSound", AC.length - 0.1f);
                }
                else
                {
                    SoundManager.PlaySFX(AS, AC, false, 0f, SoundManager.GetVolumeSFX());
                }
                
            }
            else
            {
                Debug.LogError("Clip or AudioSource is null");
            }
            
            // Once the box collider is disabled, Update keeps the hand hidden even when the player
            // is in range.
            Collider.enabled = false;

            if (SecondCollider)
                SecondCollider.enabled = false;

            // Only the first mesh renderer found among the children is hidden.
            gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
			
            var particles = gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach (var particle in particles)
            {
                particle.gameObject.SetActive(false);
            }
        }
    }

    private void OffSound()
    {
        Player.Breathing = false;
    }

}
