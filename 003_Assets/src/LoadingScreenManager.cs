using System;
using System.Collections;
using SmartLocalization;
using TMPro;
using UnityEngine;

/// <summary>
/// Simple loading screen manager. Loads the first scene in the first frame and loads the next scene asynchronously.
/// If there are more than 2 scenes, it is necessary to destroy previous scenes.
/// How to:
/// 1 - Create a scene with this script attached. This scene must be the first scene to display.
/// 2 - Add all scenes in order in scenesToLoad.
/// 
/// This class will load all scenesToLoad and destroy it's gameObject root.
/// This class doesn't keep any references about the loaded scenes.
/// </summary>
public class LoadingScreenManager : MonoBehaviour {
    #region Editor Variables

        public GameObject screenContent;
        public TextMeshProUGUI tipsLabel;
        public TextMeshProUGUI funnyPhraseLabel;

        [Header("Scenes")]
        [Tooltip("Add to the array all scenes that need to be loaded. Scenes will be loaded in the same order as they are in the array.")]
        public string[] scenesToLoad;

        [Header("Tips and Phrases")]
        public float delayToNextFunnyPhrase;
        public string[] funnyPhrases;
        public string[] gameTips;

    #endregion

    #region MonoBehaviour Methods

        private void Awake() {
            // The gameTips, and later funnyPhrases, arrays must not be empty, or the random index
            // goes out of range.
            tipsLabel.text = gameTips[UnityEngine.Random.Range(0, gameTips.Length)];
        
            // Managers left from an earlier run are destroyed 0.2 seconds later, so the scenes
            // loaded next can create new ones.
            DestroyObjectsWithTag(Tags.CollectiblesManager);
            DestroyObjectsWithTag(Tags.GameManager);
            DestroyObjectsWithTag(Tags.PowerUpsManager);

            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.runInBackground = true;
        }

        private void DestroyObjectsWithTag(string tag) {
            var objectsToDestroy = GameObject.FindGameObjectsWithTag(tag);
            for(var i = 0; i < objectsToDestroy.Length; i++) {
                Destroy(objectsToDestroy[i], 0.2f);
            }
        }

        private IEnumerator Start() {
            I18NManager.languageManager = LanguageManager.Instance;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // change the language according to system language
            string languageEnglishName = I18NManager.languageManager.GetSystemLanguageEnglishName();
            string languageCode = SelveFenUtils.LanguageEnglishNameToLanguageCode(languageEnglishName);
            I18NManager.languageManager.ChangeLanguage(languageCode);

            // The time scale is reset because a previous session may have ended while paused. The
            // WaitForSeconds below uses scaled time.
            Time.timeScale = 1;
            if(!screenContent.activeInHierarchy) {
                screenContent.SetActive(true);
            }

            yield return new WaitForSeconds(1f);
            StartCoroutine("LoadAllLevels");
    	}

        private IEnumerator LoadAllLevels() {
            var accumulatedFunnyPhraseTime = 0f;
            var funnyPhraseStartIndex = UnityEngine.Random.Range(0, funnyPhrases.Length);
            var sceneCount = 0;
            var lastSceneLoadTime = Time.time;

            // The scenes load additively, one at a time, in array order. Each one finishes before
            // the next starts.
            while(sceneCount < scenesToLoad.Length) {
                if(sceneCount == 0) {
                    funnyPhraseLabel.text = funnyPhrases[funnyPhraseStartIndex];
                } else {
                    // The phrase changes only between scene loads; the time the last load took
                    // is added here. Phrases loop back to the start of the array.
                    if(accumulatedFunnyPhraseTime > delayToNextFunnyPhrase) {
                        accumulatedFunnyPhraseTime = 0;
                        funnyPhraseStartIndex++;
                        if(funnyPhraseStartIndex >= funnyPhrases.Length) {
                            funnyPhraseStartIndex = 0;
                        }
                        funnyPhraseLabel.text = funnyPhrases[funnyPhraseStartIndex];
                    } else {
                        accumulatedFunnyPhraseTime += Time.time - lastSceneLoadTime;
                    }
                }

                lastSceneLoadTime = Time.time;
                var async = Application.LoadLevelAdditiveAsync(scenesToLoad[sceneCount]);
                yield return async;

                sceneCount++;
            }

            // Preloading Element cache to avoid and stutter
            funnyPhraseLabel.text = "Loading GameObjects";
            // This step runs only after every scene is loaded, because it uses managers those
            // scenes provide.
            LevelChunksManager.Instance.PreloadGameElements();

            // Mute logic
            GameManager.Instance.MuteGameAccordingToSystemMediaPlayer();
            GameManager.Instance.MuteOrUnmuteSound();

            SetTargetFrameRate();

            // Edit/play feature: load the level from the editor
            if(LevelEditorGlobals.chunkPlaylist != null && LevelEditorGlobals.chunkPlaylist.Count > 0) {
                LevelChunksManager.Instance.StartGeneratingFromPlaylist(LevelEditorGlobals.chunkPlaylist.ToArray());
            }

            GameObject guiManager = GameObject.FindGameObjectWithTag(Tags.GUIManager);
            // The object tagged GUIManager must exist in one of the loaded scenes, or guiManager
            // is null here.
            guiManager.SendMessage("Setup");

            // screenContent is destroyed on its own in case it is not a child of this object.
            Destroy(screenContent);
            Destroy(gameObject);
        }

        private void SetTargetFrameRate() {
            Application.targetFrameRate = 60;
        }
    #endregion
}
