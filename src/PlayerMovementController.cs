/*
 * Drives a first-person player from touch input: a finger landing on the left 40% of the screen
 * acts as a movement stick, and one landing on the rest turns the body and pitches the camera. Any
 * new touch also triggers pickable items under it. Update releases fingers that are gone, claims
 * new ones, then calls MovePlayer and Rotate. While moving, MovePlayer steps a bobbing iterator by
 * hand, and its inner wave plays alternating footsteps; Run swaps the speed and wave constants.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlayerMovementController : MonoBehaviour
{
    public float BobbingDelta;
    public float BobbingPeriod;
    public Transform PlayerCam;

    private PlayerScript Player;

    Transform _myTransform;
    CharacterController _controller;

    public float StartSpeed;
    public float RunSpeed;
    [HideInInspector]
    public float Speed;

    private IEnumerator _movementBobbingEnum;

    /// <summary>
    /// Finger ids owning each stick; null means that half is free, so only the first finger to
    /// touch a half controls it.
    /// </summary>
    private int? _leftId;
    private int? _rightId;
    private Vector2 _leftTouchStartPos;
    private Vector2 _rightTouchPrevPosition;

    public float TouchAreaRadius;
    private float _radius;

    public float ViewAngle;

    [HideInInspector]
    public bool bRun;
    [HideInInspector]
    public float RunStartTime;

    [Range(0, 1)]
    public float Sensitivity;
    [Range(0, 2)]
    public float YSensitivity;

    private void Start()
    {
        // Stick radius in pixels: a dpi below 0.1 is treated as 216, so TouchAreaRadius 0.5 on
        // such a screen gives 108 pixels.
        _radius = (Screen.dpi < .1f ? 216f : Screen.dpi) * TouchAreaRadius;
        // Creating the iterator runs none of its body, so its start camera position is captured at
        // the first MoveNext, when movement first occurs.
        _movementBobbingEnum = MovementBobbing();
        Player = GetComponent<PlayerScript>();
        _myTransform = transform;
        _controller = GetComponent<CharacterController>();
        Speed = StartSpeed;
    }

    private void Update()
    {
        // Ids whose finger no longer appears in the touch list are released before new touches are
        // claimed.
        if (!AnyTouch(Input.touches, touch => touch.fingerId == _leftId))
            _leftId = null;

        if (!AnyTouch(Input.touches, touch => touch.fingerId == _rightId))
            _rightId = null;

        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (touch.position.x > Screen.width * .4f) // right screen
                {
                    if (!_rightId.HasValue)
                    {
                        _rightId = touch.fingerId;
                        _rightTouchPrevPosition = touch.position;
                    }
                }
                else // left screen
                {
                    if (!_leftId.HasValue)
                    {
                        _leftId = touch.fingerId;
                        _leftTouchStartPos = touch.position;
                    }
                }

                //touch to screen
				var ray = Camera.main.ScreenPointToRay(touch.position);
                // If the ray hits nothing, hit keeps its default with a null collider, which the
                // next check relies on.
                RaycastHit hit = new RaycastHit();
                Physics.Raycast(ray, out hit);

                // Every one of these components found on the object is triggered, so an object
                // carrying several fires each one.
                if (hit.collider != null && hit.collider.gameObject.GetComponent("PickableItem") != null)
                {
                    var heal = hit.collider.gameObject.GetComponent<HealScript>();
                    if (heal != null)
                    {
                        heal.OnMouseUpAsButton();
                    }

                    var key = hit.collider.gameObject.GetComponent<KeyScript>();
                    if (key != null)
                    {
                        key.OnMouseUpAsButton();
                    }

					var treasure = hit.collider.gameObject.GetComponent<CollectItemScript>();
					if (treasure != null)
					{
						treasure.OnMouseUpAsButton();
					}
                }
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (touch.fingerId == _leftId)
                    _leftId = null;
                if (touch.fingerId == _rightId)
                    _rightId = null;
            }
        }

        MovePlayer();
        // Applies look rotation from the right finger after moving.
        Rotate();
    }

    private void Rotate()
    {
        if (_rightId.HasValue)
        {
            // FirstTouch returns null rather than a default Touch, so a missing finger skips the
            // frame instead of jumping.
            Touch? firstTouch = FirstTouch(Input.touches, touch1 => touch1.fingerId == _rightId);

            if (!firstTouch.HasValue)
                return;

            var td = firstTouch.Value.position - _rightTouchPrevPosition;

            // Degrees per pixel are dpi times 0.0025 times Sensitivity; at 216 dpi and Sensitivity
            // 1 that is 0.54, so a 100-pixel horizontal drag yaws 54 degrees, while pitch is also
            // scaled by YSensitivity and moves opposite to the vertical drag.
            var camAngle = PlayerCam.localRotation.eulerAngles.x - td.y * (Screen.dpi < .1f ? 216f : Screen.dpi) * .0025f * Mathf.Clamp(Sensitivity, 0f, 1f) * YSensitivity;
            var playerAngle = _myTransform.localRotation.eulerAngles.y + td.x * (Screen.dpi < .1f ? 216f : Screen.dpi) * .0025f * Mathf.Clamp(Sensitivity, 0f, 1f);

            // Euler x is in 0..360, so pitch above ViewAngle snaps to ViewAngle and pitch below
            // 360 - ViewAngle snaps to 360 - ViewAngle.
            if (camAngle > ViewAngle && camAngle < 180) camAngle = ViewAngle;
            if (camAngle >= 180 && camAngle < 360 - ViewAngle) camAngle = 360 - ViewAngle;

            // Pitch goes only to the camera and yaw only to the player body, so movement stays
            // level.
            PlayerCam.localRotation = Quaternion.Euler(camAngle, 0, 0);
            _myTransform.localRotation = Quaternion.Euler(0, playerAngle, 0);

            _rightTouchPrevPosition = firstTouch.Value.position;
        }
    }

    private static bool AnyTouch(IEnumerable<Touch> touches, Func<Touch, bool> condition)
    {
        foreach (var touch in touches)
        {
            if (condition(touch))
                return true;
        }
        return false;
    }

    private static IEnumerable<Touch> WhereTouch(IEnumerable<Touch> touches, Func<Touch, bool> condition)
    {
        var list = new List<Touch>();

        foreach (var touch in touches)
        {
            if (condition(touch))
                list.Add(touch);
        }
        return list;
    }

    private static Touch? FirstTouch(IEnumerable<Touch> touches, Func<Touch, bool> condition)
    {
        foreach (var touch in touches)
        {
            if (condition(touch))
                return touch;
        }
        return null;
    }

    private void MovePlayer()
    {
        var direction = Vector3.zero;

        if (_leftId.HasValue)
        {
            var firstTouch = FirstTouch(Input.touches, touch => touch.fingerId == _leftId);

            if (firstTouch.HasValue)
            {
                // The offset from where the finger landed is clamped to the radius and divided by
                // it, giving -1..1 per axis; with radius 108, a 216-pixel drag right gives d.x 1.
                var d = Vector2.ClampMagnitude(firstTouch.Value.position - _leftTouchStartPos, _radius) / _radius;
                // Screen up maps to local forward, then to world space by the player's facing.
                direction = _myTransform.TransformDirection(new Vector3(d.x, 0, d.y));
            }

            direction *= Speed;
        }

        // SimpleMove takes units per second and applies gravity itself, so no deltaTime or
        // vertical speed is added here.
        _controller.SimpleMove(direction);

        // Only horizontal motion above 0.01 advances the bobbing; otherwise the camera height
        // eases 20% per frame back to zero.
        if (Math.Abs(direction.x) > .01f || Math.Abs(direction.z) > .01f)
        {
            _movementBobbingEnum.MoveNext();
        }
        else
        {
            PlayerCam.localPosition = Vector3.Lerp(PlayerCam.localPosition, new Vector3(PlayerCam.localPosition.x, 0, PlayerCam.localPosition.z), .2f);
        }
    }

    private IEnumerator MovementBobbing()
    {
        var startposition = PlayerCam.localPosition;

        var clampposenum = ClampCamPos();

        while (true)
        {
            clampposenum.MoveNext();
            PlayerCam.localPosition = Vector3.Lerp(PlayerCam.localPosition, startposition + new Vector3(0, clampposenum.Current, 0), .5f);

            yield return null;
        }
    }
	/// <summary>
	/// Triangle wave between -BobbingDelta and +BobbingDelta moving at BobbingDelta/BobbingPeriod
	/// per second, read fresh each frame, so a bottom-to-bottom cycle lasts four periods: 0.68 s
	/// walking, 0.32 s running. Each reach of the bottom plays one step, right first, then
	/// alternating. A non-positive period freezes the wave and its steps.
	/// </summary>
	private IEnumerator<float> ClampCamPos()
    {
        bool left = false;
		var position = 0f;
		var direction = false;
		while (true) {
			if (!direction) { // go down
				if (BobbingPeriod > 0)
					position -= BobbingDelta / BobbingPeriod * Time.smoothDeltaTime;
				yield return position;
				
                if (position <= -BobbingDelta)
                {
                    AudioClip AC;
                    if (left)
                    {
                        // Random.Range with ints excludes the max; an array needs at least one clip.
                        var step = UnityEngine.Random.Range(0, Player.LeftStep.Length);
                        AC = Player.LeftStep[step];
                    }
                    else
                    {
                        var step = UnityEngine.Random.Range(0, Player.RightStep.Length);
                        AC = Player.RightStep[step];
                    }

                    left = !left;
                    StartCoroutine(PlayStep(AC));
                    direction = true;
                }
			} else { // go up
				if (BobbingPeriod > 0)
					position += BobbingDelta / BobbingPeriod * Time.smoothDeltaTime;
				yield return position;
				
				if (position >= BobbingDelta)
					direction = false;
			}
		}
	}
	
	/// <summary>
	/// Only changes speed and wave constants, which ClampCamPos reads every frame; RunStartTime is
	/// just recorded here.
	/// </summary>
	public void Run(bool parRun)
	{
		if (parRun)
		{
			BobbingDelta = 0.01f;
			BobbingPeriod = 0.08f;
			Speed = RunSpeed;
            RunStartTime = Time.time;
		}
		else
		{
			BobbingDelta = 0.015f;
			Speed = StartSpeed;
            BobbingPeriod = 0.17f;
		}
        bRun = parRun;
	}

    private IEnumerator PlayStep(AudioClip AC)
    {
        // A random delay of up to 0.08 s and a volume between 15% and 50% of the SFX level vary
        // each step.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.08f));

        float volume = UnityEngine.Random.Range(SoundManager.GetVolumeSFX() * 0.15f, SoundManager.GetVolumeSFX() * 0.5f);
        SoundManager.PlaySFX(Player.AS, AC, false, 0, volume);
    }
}
