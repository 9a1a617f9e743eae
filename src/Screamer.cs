/*
 * Runs a trigger-driven jump scare. When a collider tagged Player enters this object's trigger,
 * Boo rolls against Chance (or a smaller chance while the AI noise sprite shows), checks that the
 * scare target is in the player's camera view and unobstructed, and spends one of Times uses.
 * Start looks up the level script, the SlenderAI camera and the player once, and prepares state
 * for the chosen Type; ScreamSwitch then pushes a Rigidbody, plays an Animation or starts the
 * Ghost sequence in OffSprite. CustomDelay and CustomAudioDelay set the order of the visual effect
 * and CustomAudio, after which the player may gasp, speak a localized phrase and breathe heavily,
 * with Player.Breathing shared as a guard. The Ghost sequence flickers the head particles until
 * the player is in range and looking, drifts them toward the camera while fading, shakes the
 * player's CharacterController, fades SecondAS in OffSound and then deactivates this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Start fetches this required AudioSource into AS, which plays the Ghost trap sound and serves as
/// the fallback source for CustomAudio.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Screamer : MonoBehaviour {
    /// <summary>
    /// Chooses what ScreamSwitch does; SoundOnly adds no action of its own there, though ChildPS
    /// still play for it.
    /// </summary>
    public enum EScreamerType {
        Faller,
        Animator,
        SoundOnly,
        Ghost
    }

    public enum ESpriteType {
        FlyFace,
        GUIFace,
        Disapear,
        Random
    }

    private LvlMainScript MS;
    public EScreamerType Type;
    public GameObject Target;
    public Vector3 Velocity;
    public float CustomDelay;
    public AudioClip CustomAudio;
    /// <summary>
    /// Random.Range(0, 100) yields 0..99 and passes when it is &lt;= Chance, so 50 lets 51 of 100
    /// rolls through and 100 always passes.
    /// </summary>
    [Range(1, 100)] public int Chance = 50;
    /// <summary>
    /// Remaining scares; Boo fires only while this is above zero and decrements it unless DebugMode
    /// is set.
    /// </summary>
    public int Times = 1;
    public float CustomAudioDelay;

    /// <summary>
    /// SpriteMinDist and SpriteMaxDist bound the distance band in which the ghost keeps flickering;
    /// they are compared squared.
    /// </summary>
    public float SpriteMinDist = 2.0f;
    public float SpriteMaxDist = 5.0f;
    /// <summary>
    /// Length in seconds of the final phase, in which the ghost drifts to the camera and fades out.
    /// </summary>
    public float SpriteOffTime = 2.0f;
    /// <summary>
    /// Caps the flicker phase; at the default 0 only the "not in view" clause of the OffSprite loop
    /// can keep it going.
    /// </summary>
    public float SpriteMaxTime;
    public ESpriteType SpriteType = ESpriteType.Random;
    public bool DebugMode = false;
    public ParticleSystem HeadRndr;
    public ParticleSystem BodyRndr;
    public UI2DSprite GUIFace;
    public ParticleSystem[] ChildPS;
    private Rigidbody Faller;
    private Animation Animation;
    private AudioSource SecondAS;
    private AudioSource AS;
    private Transform TargetTransform;
    private Transform CameraTransform;
    private PlayerScript Player;
    private AudioSource breathAS;
    private Transform SecondTargTransform;
    private Camera _camera;
    private LayerMask pLayerMask;
    private SlenderAI AI;
    /// <summary>
    /// Optional probe points; when any exist, visibility is decided by ArePointsInCamera instead of
    /// by the single target position.
    /// </summary>
    public List<Transform> RaycastPoints;

    void Start() {
        // Ghost setups may leave Target empty; the head particle object then becomes the target.
        if(Target == null) {
            Target = HeadRndr.gameObject;
        }

        MS = FindObjectOfType<LvlMainScript>();
        AS = gameObject.GetComponent<AudioSource>();
        // Camera and layer mask come from the SlenderAI, so visibility rays use the same view and
        // layers it uses.
        _camera = FindObjectOfType<SlenderAI>().PlayerCamera;
        CameraTransform = FindObjectOfType<SlenderAI>().PlayerCamera.transform;
        AI = FindObjectOfType<SlenderAI>();
        pLayerMask = AI.pLayerMask;
        Player = FindObjectOfType<PlayerScript>();
        TargetTransform = Target.transform;
        breathAS = FindObjectOfType<PlayerScript>().AS2;
        switch (Type) {
            case EScreamerType.Faller:
                // A zero Velocity only logs an error; the Faller setup goes on regardless.
                if(Velocity == Vector3.zero) {
                    Debug.LogError("Velocity is 0!", this);
                }

                Faller = Target.GetComponent<Rigidbody>();
                break;
            case EScreamerType.Animator:
                Animation = Target.GetComponent<Animation>();
                break;
            case EScreamerType.Ghost:
                // SecondAS and ExtraPhrases are set only here, so only Ghost screamers with both
                // renderers have them.
                if(HeadRndr != null && BodyRndr != null) {
                    ExtraPhrases = true;
                    SecondAS = HeadRndr.GetComponent<AudioSource>();
                    // In 70% of loads, if the head carries a Ghost component, the ghost is hidden
                    // and stopped until OffSprite shows it. Otherwise the whole screamer is
                    // deactivated, so its trigger never fires.
                    if(Random.Range(0.0f, 1.0f) < 0.7f && HeadRndr.GetComponent<Ghost>()) {
                        HeadRndr.GetComponent<Ghost>().enabled = false;
                        BodyRndr.Stop();
                        HeadRndr.Stop();
                        HeadRndr.gameObject.SetActive(false);
                    } else {
                        gameObject.SetActive(false);
                    }

                    // From here on, visibility checks and the fade track the head rather than
                    // Target.
                    TargetTransform = HeadRndr.transform;
                }

                break;
        }
    }

    /// <summary>
    /// Every collider starts Boo; the Player tag is checked inside it.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        StartCoroutine(Boo(other));
    }

    void ScreamSwitch() {
        switch (Type) {
            case EScreamerType.Faller:
                if(Faller != null)
                    Faller.AddForce(Velocity);
                break;
            case EScreamerType.Animator:
                if(Animation != null)
                    Animation.Play();
                else
                    Debug.LogError("Animation is null!");
                break;
            case EScreamerType.Ghost:
                if(HeadRndr != null && BodyRndr != null)
                    StartCoroutine(OffSprite());
                else
                    Debug.LogError("Target HASN'T Sprite!");
                break;
            case EScreamerType.SoundOnly:
                break;
        }

        // Runs for every Type after the type-specific action: hidden child systems are reactivated
        // and all non-null ones are played.
        if(ChildPS != null && ChildPS.Length > 0) {
            foreach (var ps in ChildPS) {
                if(ps != null && !ps.gameObject.activeInHierarchy) {
                    ps.gameObject.SetActive(true);
                }

                if(ps != null) {
                    ps.Play();
                }
            }
        }
    }

    /// <summary>
    /// Counts probe points that lie inside all frustum planes and whose ray toward the player,
    /// limited to the far clip distance and pLayerMask, first hits a collider tagged Player; one
    /// such point is enough.
    /// </summary>
    bool ArePointsInCamera() {
        int Count = 0;
        if(RaycastPoints.Count > 0) {
            foreach (var p in RaycastPoints) {
                Vector3 position = p.position;
                Plane[] planes = GeometryUtility.CalculateFrustumPlanes(_camera);
                bool outside = false;
                foreach (var plane in planes) {
                    // GetSide is true on the inner side of a frustum plane, so any false puts the
                    // point outside the view.
                    if(!plane.GetSide(position))
                        outside = true;
                }
                if(outside)
                    continue;

                Vector3 target = Player.CachedTransform.position;
                Vector3 hitDirection = (target - position).normalized;
                Ray ray = new Ray(position, hitDirection);
                RaycastHit hit;
                Physics.Raycast(ray, out hit, _camera.farClipPlane, pLayerMask);
                // A ray that hits nothing within the far clip distance counts as not seen, just
                // like a ray blocked by a wall.
                if(hit.collider == null)
                    continue;

                if(hit.collider.tag == "Player") {
                    Count++;
                }
            }
        }

        return Count > 0;
    }

    /// <summary>
    /// Returns false without a camera. RaycastPoints must be non-null, since its Count is read
    /// before the single-position test.
    /// </summary>
    bool IsInPlayerCamera() {
        if(_camera) {
            if(RaycastPoints.Count > 0) {
                return ArePointsInCamera();
            }


            Vector3 position = Target != null ? TargetTransform.position : HeadRndr.transform.position;
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(_camera);
            foreach (var plane in planes) {
                if(!plane.GetSide(position))
                    return false;
            }

            Vector3 target = Player.CachedTransform.position;
            Vector3 hitDirection = (target - position).normalized;
            Ray ray = new Ray(position, hitDirection);
            RaycastHit hit;
            Physics.Raycast(ray, out hit, _camera.farClipPlane, pLayerMask);
            if(hit.collider == null)
                return false;

            return hit.collider.tag == "Player";
        }
        return false;
    }

    public bool ExtraPhrases;

    IEnumerator Boo(Collider other) {
        // Two tries. The plain roll against Chance comes first; if it fails while the noise sprite
        // alpha exceeds 0.008, a fresh roll against Chance/1.5 follows, e.g. 50/1.5 ≈ 33.3 passes
        // rolls 0..33. Both tries need a Player tag, Times > 0 and the target in view.
        if((other.tag == "Player" && Times > 0 && Random.Range(0, 100) <= Chance && IsInPlayerCamera()) || (AI.NoiseSprite.color.a > 0.008f && other.tag == "Player" && Times > 0 && Random.Range(0, 100) <= (Chance / 1.5) && IsInPlayerCamera())) {
            if(!DebugMode)
                Times--;

            if(Type == EScreamerType.Ghost) {
                SoundManager.PlaySFX(AS, SoundManager.LoadFromGroup("Trap"), false, 0, SoundManager.GetVolumeSFX());
            }

            #region CustomDelay...

            if(CustomAudioDelay > CustomDelay && Type != EScreamerType.Ghost
                                              && SecondAS != null && !SecondAS.isPlaying
                                              && CustomAudio != null) {
                SoundManager.PlaySFX(SecondAS, CustomAudio);
            }

            // Trace with CustomDelay 3 and CustomAudioDelay 1: the effect fires at once, then a 2
            // s wait and a 1 s wait put CustomAudio at 3 s. With both equal and positive, the
            // effect fires, then CustomDelay and CustomAudioDelay are both waited before the
            // audio.
            if(CustomDelay == CustomAudioDelay && CustomDelay > 0) {
                ScreamSwitch();
                yield return new WaitForSeconds(CustomDelay);
            }

            float Delay = 0;
            if(CustomDelay - CustomAudioDelay > 0) {
                ScreamSwitch();
                yield return new WaitForSeconds(CustomDelay - CustomAudioDelay);
            }

            // For non-Ghost types SecondAS is never assigned in Start, so the clip plays on AS
            // after the wait.
            if(CustomAudio && Type != EScreamerType.Ghost) {
                Delay = CustomAudioDelay;
                if(SecondAS != null)
                    Delay = CustomAudioDelay;
                yield return new WaitForSeconds(Delay);
                if(SecondAS != null && !SecondAS.isPlaying) {
                    SoundManager.PlaySFX(SecondAS, CustomAudio);
                } else {
                    SoundManager.PlaySFX(AS, CustomAudio);
                }
            }

            // The effect comes last when the audio is set to lead, or at once when both delays are
            // zero.
            if((CustomDelay - CustomAudioDelay < 0) || (CustomAudioDelay == 0 && CustomDelay == 0)) {
                ScreamSwitch();
            }

            #endregion

            // A 70% roll, or the player talking, triggers a gasp unless Player.Breathing already
            // guards against overlap.
            if((Random.Range(0, 100) < 70 && !Player.Breathing) || (Player.Talking && !Player.Breathing)) {
                Player.Breathing = true;
                SoundManager.PlaySFX(breathAS, SoundManager.LoadFromGroup("breath screamer"), false, 0, SoundManager.GetVolumeSFX());
                // ExtraPhrases adds an 80% chance of an exclamation in the current language, then
                // two further 50% rolls; the last phrase plays only outside Russian.
                if(Random.Range(0, 100) < 80 && ExtraPhrases) {
                    SoundManager.PlaySFX(breathAS, TranslationManager.Instance.language == SystemLanguage.Russian ? SoundManager.Load("GGRus_GotDamn") : SoundManager.Load("GGEng_Crap"), false, 0, SoundManager.GetVolumeSFX());
                    if(Random.Range(0, 100) < 50)
                        SoundManager.PlaySFX(breathAS, TranslationManager.Instance.language == SystemLanguage.Russian ? (SoundManager.Load("GGRus_WhoSThere")) : (SoundManager.Load("GGEng_WhoSThere")), false, 0, SoundManager.GetVolumeSFX());
                    if(Random.Range(0, 100) < 50)
                        if(TranslationManager.Instance.language != SystemLanguage.Russian)
                            SoundManager.PlaySFX(Player.AS2, SoundManager.Load("GGEng_WhoAreYou"), false, 0, SoundManager.GetVolumeSFX());
                }

                // Holds the coroutine until breathAS goes quiet, before the breathing step below
                // reuses the same source.
                while (breathAS.isPlaying) {
                    yield return null;
                }
            }

            // 50% chance of looping heavy breath for 1 to 3 seconds when the player is not
            // running; Player.Breathing is cleared afterwards.
            if(Random.Range(0, 100) < 50 && !Player.GetComponent<PlayerMovementController>().bRun) {
                Player.Breathing = true;
                breathAS.loop = true;
                SoundManager.PlaySFX(breathAS, SoundManager.LoadFromGroup("breath"), false, 0, SoundManager.GetVolumeSFX());
                yield return new WaitForSeconds(Random.Range(1.0f, 3.0f));
                Player.Breathing = false;
            }
        }
    } //IEnumerator

    /// <summary>
    /// Ghost sequence started from ScreamSwitch: show and flicker the head, play the ghost sound
    /// after the delays, then drift toward the camera and fade.
    /// </summary>
    IEnumerator OffSprite() {
        float startTime = Time.timeSinceLevelLoad;
        float endTime = Time.timeSinceLevelLoad + SpriteMaxTime;

        Vector3 StartPos = TargetTransform.position;
        BodyRndr.Play();
        HeadRndr.Play();
        HeadRndr.gameObject.SetActive(true);
        BodyRndr.gameObject.SetActive(true);
        int Case = 2;
        // && binds tighter than ||, so flickering goes on while the player stays in the distance
        // band before endTime, or for as long as the ghost is out of view.
        while ((AdditionalFunctionality.SqrDistanceTo(TargetTransform.position, Player.CachedTransform.position) > (SpriteMinDist * SpriteMinDist)) &&
               AdditionalFunctionality.SqrDistanceTo(TargetTransform.position, Player.CachedTransform.position) < (SpriteMaxDist * SpriteMaxDist) &&
               Time.timeSinceLevelLoad < endTime ||
               !IsInPlayerCamera()) {
            // Integer Random.Range excludes its upper bound, giving 2 to 4 blinks of 0.03 to 0.1 s
            // off and 0.05 to 0.1 s on.
            int NoiseTimes = Random.Range(2, 5);

            for (int i = 1; i <= NoiseTimes; ++i) {
                HeadRndr.gameObject.SetActive(false);

                float NoisePeriod = Random.Range(0.03f, 0.1f);
                yield return new WaitForSeconds(NoisePeriod);
                HeadRndr.gameObject.SetActive(true);
                float SilencePeriod = Random.Range(0.05f, 0.1f);
                yield return new WaitForSeconds(SilencePeriod);
            }

            // A 1 to 2 second pause with the head shown; this check measures distance to the
            // camera instead of the player.
            startTime = Time.timeSinceLevelLoad;
            float LongSilenceTime = Random.Range(1.0f, 2.0f);
            while ((Time.timeSinceLevelLoad - startTime < LongSilenceTime &&
                    AdditionalFunctionality.SqrDistanceTo(TargetTransform.position, CameraTransform.position) > (SpriteMinDist * SpriteMinDist) &&
                    AdditionalFunctionality.SqrDistanceTo(TargetTransform.position, CameraTransform.position) < (SpriteMaxDist * SpriteMaxDist) &&
                    Time.timeSinceLevelLoad < endTime) ||
                   !IsInPlayerCamera()) {
                yield return null;
            }
        }

        // The random pick is stored in CustomAudio, so later runs reuse the same clip.
        if(CustomAudio == null) {
            CustomAudio = SoundManager.LoadFromGroup("Ghost");
        }

        if(SecondAS != null && !SecondAS.isPlaying) {
            SoundManager.PlaySFX(SecondAS, CustomAudio);
        }

        // Waits whichever delay is longer minus CustomDelay, then CustomDelay, e.g. 3 and 1 wait 2
        // s then 1 s.
        if(CustomAudioDelay > CustomDelay)
            yield return new WaitForSeconds(CustomAudioDelay - CustomDelay);
        if(CustomDelay > 0)
            yield return new WaitForSeconds(CustomDelay);
        // Case is 2, so execution goes on to the fade below.
        switch (Case) {
            case 1:
                HeadRndr.Stop();
                BodyRndr.Stop();
                Invoke("offTrigger", 4.0f);
                yield break;
            case 2:
                break;
            case 3:
                if(!GUIFace) {
                    break;
                }

                BodyRndr.Stop();
                HeadRndr.Stop();
                int NoiseTimes = Random.Range(4, 8);
                for (int i = 1; i <= NoiseTimes; ++i) {
                    GUIFace.gameObject.SetActive(true);

                    float Period = Random.Range(0.01f, 0.03f);
                    yield return new WaitForSeconds(Period);
                    GUIFace.gameObject.SetActive(false);

                    float SilencePeriod = Random.Range(0.01f, 0.05f);
                    yield return new WaitForSeconds(SilencePeriod);
                }

                NoiseTimes = Random.Range(4, 8);
                for (int i = 1; i <= NoiseTimes; ++i) {
                    float Period = Random.Range(0.005f, 0.01f);
                    yield return new WaitForSeconds(Period);

                    float SilencePeriod = Random.Range(0.005f, 0.01f);
                    yield return new WaitForSeconds(SilencePeriod);
                }

                Invoke("offTrigger", 4.0f);
                yield break;
    }

        // The body hides first; the head alone flies at the camera over SpriteOffTime seconds.
        BodyRndr.gameObject.SetActive(false);
        startTime = Time.timeSinceLevelLoad;
        endTime = Time.timeSinceLevelLoad + SpriteOffTime;
        float startAlpha = HeadRndr.startColor.a;

        bool NewNudge = true;
        Vector3 randPos = Vector3.zero;

        CharacterController Controller = Player.GetComponent<CharacterController>();
        while (Time.timeSinceLevelLoad < endTime) {
            while (MS.Paused) {
                yield return null;
            }
            // t rises from 0 toward 1 across the fade; a pause only stalls the loop, and the clock
            // keeps running.
            float t = (Time.timeSinceLevelLoad - startTime) / (endTime - startTime);
            // Alternates a fresh random offset with its negation, so each pair of frames shakes
            // the player and moves them back.
            randPos = !NewNudge ? (Vector3.zero - randPos) : new Vector3(Random.Range(-0.02f, 0), Random.Range(-0.02f, 0.02f), 0f);

            TargetTransform.position = Vector3.Lerp(StartPos, CameraTransform.position, t);
            Color newcolor = new Color(1f, 1f, 1f, Mathf.Lerp(startAlpha, 0f, t));
            HeadRndr.startColor = newcolor;
            BodyRndr.startColor = newcolor;
            NewNudge = !NewNudge;
            Controller.Move(randPos);
            yield return null;
        }

        // Fades the ghost voice rather than cutting it.
        if(SecondAS != null)
            StartCoroutine(OffSound(SecondAS));

        HeadRndr.Stop();
        // Deactivation is delayed so the stopped particles can finish dying out.
        Invoke("offTrigger", 3.0f);
    }

    void offTrigger() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The AS parameter shadows the field, so only the source that is passed in fades.
    /// </summary>
    IEnumerator OffSound(AudioSource AS, float delay = 0.0f) {
        yield return new WaitForSeconds(delay);
        while (AS.volume >= 0) {
            // Drops 0.005 per frame, so a full-volume source takes about 200 frames to reach the
            // 0.002 cutoff.
            AS.volume -= 0.005f;
//          If it is done
            if(AS.volume <= 0.002f) {
                AS.volume = 0;
                AS.loop = false;
                AS.Stop();
                // Resets the volume to the SFX setting, so the source plays at normal level next
                // time, and ends the player's breathing state.
                AS.volume = SoundManager.GetVolumeSFX();
                Player.Breathing = false;
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Draws the Faller push in the editor as a line from the target to Velocity taken as a local
    /// offset of the target.
    /// </summary>
    void OnDrawGizmosSelected() {
        if(Target != null && Type == EScreamerType.Faller) {
            Gizmos.DrawLine(Target.transform.position, Target.transform.TransformPoint(Velocity));
        }
    }
}
