using UnityEngine;

/// <summary>
/// The enemy: while the player sees it the noise rises and Hp falls; out of sight for a while it
/// moves to the waypoint nearest the player; within reach it kills.
/// </summary>
public class SlenderAI : MonoBehaviour
{
    public Camera PlayerCamera;
    public LayerMask pLayerMask;
    public AudioSource NoiseAS;
    public UI2DSprite NoiseSprite;

    // Noise alpha change per second, toward 1 while seen and toward 0 otherwise.
    public float NoisePerSecond = 0.5f;
    // Seconds of game time in view per 1 Hp lost.
    public float HpLossInterval = 1f;
    // Seconds out of view before moving closer.
    public float LostSightMoveDelay = 10f;
    public float KillDistance = 1.5f;

    [HideInInspector]
    public bool _killing;

    public bool bKilling
    {
        get { return _killing; }
    }

    private PlayerScript _player;
    private LvlMainScript MS;
    private Transform _cachedTransform;
    private float _noiseAlpha;
    private float _hpLossTime;
    private float _unseenTime;

    private void Start()
    {
        _player = FindObjectOfType<PlayerScript>();
        MS = FindObjectOfType<LvlMainScript>();
        _cachedTransform = transform;
        _hpLossTime = Time.time;
        _unseenTime = Time.time;

        NoiseAS.volume = 0;
        NoiseAS.loop = true;
        NoiseAS.Play();
    }

    private void Update()
    {
        if (MS.Paused || _killing || _player.Hp <= 0)
            return;

        if (Vector3.Distance(_cachedTransform.position, _player.CachedTransform.position) <= KillDistance)
        {
            _killing = true;
            _player.Lose(CauseOfDeath.Slender);
            return;
        }

        bool seen = IsInPlayerCamera();
        _noiseAlpha = Mathf.MoveTowards(_noiseAlpha, seen ? 1f : 0f, NoisePerSecond * Time.deltaTime);
        Color c = NoiseSprite.color;
        NoiseSprite.color = new Color(c.r, c.g, c.b, _noiseAlpha);
        NoiseAS.volume = _noiseAlpha * SoundManager.GetVolumeSFX();

        if (seen)
        {
            _unseenTime = Time.time;
            if (Time.time - _hpLossTime >= HpLossInterval)
            {
                _player.Hp--;
                _hpLossTime = Time.time;
            }
        }
        else
        {
            // The interval counts from the moment the player looks at it again.
            _hpLossTime = Time.time;
            if (Time.time - _unseenTime >= LostSightMoveDelay)
            {
                MoveCloser();
                _unseenTime = Time.time;
            }
        }
    }

    // The test Ghost.IsInPlayerCamera makes: inside the camera's frustum, and a ray toward the
    // player first hits the player.
    private bool IsInPlayerCamera()
    {
        Vector3 pos = _cachedTransform.position;
        Plane[] frustum = GeometryUtility.CalculateFrustumPlanes(PlayerCamera);
        foreach (var plane in frustum)
        {
            if (!plane.GetSide(pos))
                return false;
        }

        RaycastHit hit;
        Physics.Raycast(new Ray(pos, (_player.CachedTransform.position - pos).normalized), out hit, PlayerCamera.farClipPlane, pLayerMask);
        return hit.collider != null && hit.collider.tag == "Player";
    }

    // Moves to the active waypoint nearest the player, when that is nearer the player than it
    // stands now.
    private void MoveCloser()
    {
        Vector3 playerPos = _player.CachedTransform.position;
        WayPoint nearest = null;
        foreach (var wayPoint in FindObjectsOfType<WayPoint>())
        {
            if (nearest == null || AdditionalFunctionality.SqrDistanceTo(wayPoint.transform.position, playerPos) < AdditionalFunctionality.SqrDistanceTo(nearest.transform.position, playerPos))
                nearest = wayPoint;
        }

        if (nearest != null && AdditionalFunctionality.SqrDistanceTo(nearest.transform.position, playerPos) < AdditionalFunctionality.SqrDistanceTo(_cachedTransform.position, playerPos))
            _cachedTransform.position = nearest.transform.position;
    }
}
