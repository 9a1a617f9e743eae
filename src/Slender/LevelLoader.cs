/*
 * Loading scene that forces a garbage collection, shows a random translated hint, and
 * asynchronously loads the scene named in the static Level. Callers set Level before loading this
 * scene.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Slender
{
    public class LevelLoader : MonoBehaviour {
        public static string Level;
        public UILabel Label;
        private AsyncOperation asyncLoader;

        private String[] Hints = {"Hint_TakeKeys", "Hint_TakeAids", "Hint_SearchBox", "Hint_SeeNoiseRun",
            "Hint_CantStop", "Hint_BoastCollection", "Hint_DiscoverMystery", "Hint_CanSave", "Hint_Only20", "Hint_8bit",
            "Hint_AidOnce", "Hint_WantContinue","Hint_TryPrev"};

        private void Start() {
            System.GC.Collect();
            // Random.Range with int bounds excludes the upper bound, so every index from 0 to
            // Hints.Length - 1 can be picked.
            Label.text = TranslationManager.Instance.GetTranslation(Hints[UnityEngine.Random.Range(0, Hints.Length)]);
            if (Level != null)
                StartCoroutine(LoadLevel(Level));
        }

        private IEnumerator LoadLevel(String level) {
            AsyncOperation async = Application.LoadLevelAsync(Level);
            yield return async;
        }

        private void SetFinished(bool ad_shown) {
            if(asyncLoader != null)
                asyncLoader.allowSceneActivation = true;
        }

        private void OnDestroy() {
        }
    }
}
