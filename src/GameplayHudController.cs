/*
 * Keeps the in-game HUD in step with the player. Each frame it eases the health bar toward current
 * HP and refreshes the health, key and collection counters. Pickups call AnimateKey or
 * AnimateLocket, which fly an icon from the pickup's world position to its HUD frame and then
 * pulse the frame icon. LowHPFlash starts when the component is enabled; below 25 HP it pulses a
 * red overlay with a heartbeat. Init hides the animation objects and icons before pickups happen.
 */
using System.Collections;
using UnityEngine;

public class GameplayHudController : MonoBehaviour {
    public Camera NguiCamera;
    public UISlider HpSlider;
    public UILabel HpLabel;
    public UILabel KeysLabel;
    public UILabel CollectionItemLabel;
    public TweenAlpha HpYellowTweenAlpha;
    public UISprite HpRedBack;
    private AudioSource AS;
    public GameObject CollectionItemFrame;
    public GameObject CollectionItemIcon;
    public GameObject KeyFrame;
    public GameObject KeyIcon;
    public Transform CollectionItemPickupAnimationTrf;
    public float CollectionItemAnimationTime;
    public Transform KeyPickupAnimationTrf;
    public float KeyAnimationTime;
    public GameObject KeyCountGo;
    private UILabel KeyCountLabel;

    private float _hpSlidervalue;
    private SlenderAI AI;
    private PlayerScript _player;
    public Animation MayaPortrait;

    private void Awake() {
        AS = GetComponent<AudioSource>();
        AI = FindObjectOfType<SlenderAI>();
        KeyCountLabel = KeyCountGo.GetComponent<UILabel>();
        _player = FindObjectOfType<PlayerScript>();
        KeyCountLabel.text = string.Empty;
        KeyCountLabel.ProcessText();
    }

    private void OnEnable() {
        StartCoroutine(LowHPFlash());
    }

    private void Update() {
        // Eases 10% of the way toward HP/100 each frame, clamped to 0..1. For example, going from
        // 0.5 toward 0.8, the bar reads 0.53 on the next frame.
        _hpSlidervalue = Mathf.Lerp(_hpSlidervalue, Mathf.Clamp(_player.Hp / 100f, 0, 1), 0.1f);

        HpSlider.value = _hpSlidervalue;

        HpLabel.text = Mathf.Clamp(_player.Hp, 0, int.MaxValue) + "/100";

        KeysLabel.text = _player.Keys + "/" + _player.MaxKeys;

        CollectionItemLabel.text = _player.GetCollectItem != null ? "1/1" : "0/1";
    }

    public IEnumerator AnimateLocket(Vector3 pos) {
        Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
        Vector2 targetPos = NguiCamera.WorldToScreenPoint(CollectionItemFrame.transform.position);
        IEnumerator anim = FlyToFrame(screenPos, targetPos, CollectionItemPickupAnimationTrf,
            CollectionItemAnimationTime, CollectionItemIcon);
        while (anim.MoveNext())
            yield return anim.Current;
    }

    private void OffKeyFoundLabel() {
        KeyCountGo.SetActive(false);
    }
    
    public IEnumerator AnimateKey(Vector3 pos) {
        // Stops a running counter message first, so a new pickup restarts the 5-second display
        // rather than running two at once. Starting by name is what lets it be stopped by name.
        StopCoroutine("key_text_show_co");
        StartCoroutine("key_text_show_co", 5f);

        Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
        Vector2 targetPos = NguiCamera.WorldToScreenPoint(KeyFrame.transform.position);
        IEnumerator anim = FlyToFrame(screenPos, targetPos, KeyPickupAnimationTrf, KeyAnimationTime, KeyIcon);
        while (anim.MoveNext())
            yield return anim.Current;
    }

    private string get_key_count_text() {
        string text = TranslationManager.Instance.GetTranslation("GUI_FoundKeyCount");
        string key_count = " " + _player.Keys.ToString();
        return string.Format(text, key_count);
    }

    /// <summary>
    /// The text is built once at the start. It is then rewritten every frame for the full time, and
    /// the label is hidden afterwards.
    /// </summary>
    private IEnumerator key_text_show_co(float time) {
        KeyCountGo.SetActive(true);
        string text = get_key_count_text();
        float start_time = Time.time;
        while (Time.time - start_time < time) {
            KeyCountLabel.text = text;
            KeyCountLabel.ProcessText();
            yield return null;
        }

        KeyCountGo.SetActive(false);
    }

    private IEnumerator FlyToFrame(Vector3 startPos, Vector3 targetPos, Transform animationObj, float animTime,
        GameObject finalTweenObject) {
        animationObj.position = NguiCamera.ScreenToWorldPoint(startPos);
        animationObj.gameObject.SetActive(true);
        Vector3 dir = (NguiCamera.ScreenToWorldPoint(targetPos) - NguiCamera.ScreenToWorldPoint(startPos))
            .normalized;
        // Constant speed that makes the straight trip take animTime seconds: the distance divided
        // by animTime.
        float speed = Mathf.Sqrt(
            AdditionalFunctionality.SqrDistanceTo(NguiCamera.ScreenToWorldPoint(startPos),
                NguiCamera.ScreenToWorldPoint(targetPos)) / (animTime * animTime));
        // Stops within two frames' travel of the target, so the icon cannot step past it and
        // jitter.
        while (Mathf.Sqrt(AdditionalFunctionality.SqrDistanceTo(animationObj.position,
            NguiCamera.ScreenToWorldPoint(targetPos))) > 2 * speed * Time.smoothDeltaTime) {
            animationObj.position += dir * speed * Time.smoothDeltaTime;
            yield return null;
        }

        animationObj.gameObject.SetActive(false);
        finalTweenObject.SetActive(true);
        TweenWidth tween = finalTweenObject.GetComponent<TweenWidth>();
        if (tween != null) {
            // After the forward play, the first callback reverses the tween and swaps in a second
            // callback that disables the tween when the reverse ends.
            tween.AddOnFinished(new EventDelegate.Callback(() => {
                tween.PlayReverse();
                tween.onFinished.Clear();
                tween.AddOnFinished(new EventDelegate.Callback(() => {
                    tween.onFinished.Clear();
                    tween.enabled = false;
                }));
            }));
            tween.enabled = true;
            tween.PlayForward();
        }
    }

    public void Init() {
        // The collection frame shows only if the level contains a collectible item.
        CollectionItemFrame.SetActive(FindObjectsOfType<CollectItemScript>().Length != 0);
        CollectionItemPickupAnimationTrf.gameObject.SetActive(false);
        KeyPickupAnimationTrf.gameObject.SetActive(false);
        CollectionItemIcon.SetActive(false);
        KeyIcon.SetActive(false);
        KeyCountGo.SetActive(false);
    }

    public IEnumerator LowHPFlash() {
        while (!AI._killing && _player.Hp > 0) {
            if (_player.Hp < 25) {
                float StartTime = Time.time;
                while (Time.time - StartTime < 0.25f) {
                    // Peak alpha grows as HP falls; at 20 HP the overlay rises to 0.8 over 0.25
                    // seconds.
                    float t = Mathf.Lerp(0, 1f - _player.Hp / 100f, (Time.time - StartTime) / 0.25f);
                    HpRedBack.color = new Color(1, 0, 0, t);
                    yield return null;
                }
                SoundManager.PlaySFX(AS, SoundManager.Load("HeartBeating"), false, 0,
                    SoundManager.GetVolumeSFX() * (1 - _player.Hp / 35f) * 0.5f);
                yield return new WaitForSeconds(0.25f);
                StartTime = Time.time;
                while (Time.time - StartTime < 0.25f) {
                    float t = Mathf.Lerp(1f - _player.Hp / 100f, 0, (Time.time - StartTime) / 0.25f);
                    HpRedBack.color = new Color(1, 0, 0, t);
                    yield return null;
                }
            }
            else if (HpRedBack.color != new Color(1, 0, 0, 0)) {
                HpRedBack.color = new Color(1, 0, 0, 0);
            }

            // The wait between pulses scales with HP: one second at 18 HP and half a second at 9
            // HP.
            yield return new WaitForSeconds(_player.Hp / 18f);
        }
        // Ends any heartbeat once the player is dead or the kill sequence has begun.
        AS.Stop();
    }

    public void HealthPickupFlash() {
        // Plays the yellow flash forward and then reverses it once. The callback clears itself so
        // the end of the reverse does not retrigger it.
        HpYellowTweenAlpha.AddOnFinished(new EventDelegate.Callback(() => {
                HpYellowTweenAlpha.onFinished.Clear();
                HpYellowTweenAlpha.PlayReverse();
            }
        ));

        HpYellowTweenAlpha.PlayForward();
    }
}
