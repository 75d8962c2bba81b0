/*
 * Builds and drives the on-screen game HUD on the camera tagged GUICamera. StartHUD has to run
 * before any other method, because it finds that camera and creates the pause button, timer,
 * score, coins and, if continues remain, a continue icon as children. After that, Update refreshes
 * the labels every frame and keeps the pause button's blocking in step with the game state. The
 * pause button, Escape, the app going to the background and loss of focus all lead to
 * GameManager.PauseGame. The frozen overlay and the power-up clock slide in and out with
 * LeanTween. The hasFrozen and hasPowerup flags stop a second copy from being made.
 */
using System;
using System.Globalization;
using Assets.Storage;
using UnityEngine;

/// <summary>
/// Singleton
/// HUD (Head-Up Display) Manager para os elementos que sempre estão na tela durante o Gameplay 
/// (Score, Metros, TimeCounter, Menu, Continue). Centraliza a lógica de ativação/desativação de elementos.
/// </summary>
public class HUDManager : MonoBehaviour {

    private float score;

    private bool isScoreAnimating;

    private float animationTimeControl;
    private float scoreAnimationSpeed;

    public GameObject pauseButton;

    public GameObject timer;

    public GameObject points;

    public GameObject coins;

    public GameObject powerUpClock;

    public GameObject frozenHud;

    public GameObject lifeContinuePrefab;

    /// <summary>
    /// Set only in StartHUD when continues remain; every other use checks it against null first.
    /// </summary>
    public GameObject lifeContinue;

    public GameObject WaitText;

    #region private variables
    private MultipleTextMeshLabel timerLabel;
    private MultipleTextMeshLabel pointsLabel;
    private MultipleTextMeshLabel multiplierLabel;
    private MultipleTextMeshLabel coinsLabel;

    private String _pointsText;

    private static HUDManager _instance = null;

    private SpriteButton pauseSpriteButton;

    private Vector3 powerUpClockPosition;

    private bool hasPowerup = false;
    private GameObject powerup;

    private LTDescr removeHUDanim;

    private bool hasFrozen = false;
    private GameObject frozen;

    private Camera cam;

    private int lastLevel;
    #endregion

    /// <summary>
    /// Every HUDManager registers itself as it is built, so the most recently constructed one is
    /// the instance.
    /// </summary>
    private HUDManager() {
        // Assign singleton instance
        _instance = this;
    }

    /// <summary>
    /// If no instance exists, adding the component runs the constructor, which fills _instance
    /// before it is returned.
    /// </summary>
    public static HUDManager Instance {
        get {
            if (_instance == null) {
                var go = new GameObject();
                go.AddComponent<HUDManager>();
                go.name = "HUDManager";
            }
            return _instance;
        }
    }

    /// <summary>
    /// Starts the HUD when the game begins
    /// </summary>
    public void StartHUD() {
        // The camera is kept for ShowWaitText, ShowGameOverText, the frozen overlay and the
        // power-up clock, so those also depend on StartHUD having run.
        cam = GameObject.FindGameObjectWithTag(Tags.GUICamera).GetComponent<Camera>();

        // Viewport coordinates run 0–1 from the bottom left, so (0.93, 0.91) is near the top right
        // corner; score and coins stack at the top left.
        Vector3 pauseButtonPosition = cam.ViewportToWorldPoint(new Vector3(0.93f, 0.91f));
        Vector3 timerPosition = cam.ViewportToWorldPoint(new Vector3(0.73f, 0.91f));
        Vector3 scorePosition = cam.ViewportToWorldPoint(new Vector3(0.07f, 0.91f));
        Vector3 coinsPosition = cam.ViewportToWorldPoint(new Vector3(0.07f, 0.81f));
        Vector3 lifeContinuePosition = cam.ViewportToWorldPoint(new Vector3(0.07f, 0.72f));

        // lifeContinuePosition is left out here; the continue icon's z is instead set to 20 after
        // it is created.
        pauseButtonPosition.z = timerPosition.z = scorePosition.z = coinsPosition.z = 0f;

        pauseSpriteButton = SelveFenUtils.InstantiatePrefab(pauseButton, pauseButtonPosition, transform).GetComponent<SpriteButton>();

        GameObject timerFromPrefab = SelveFenUtils.InstantiatePrefab(timer, timerPosition, transform);

        GameObject pointsFromPrefab = SelveFenUtils.InstantiatePrefab(points, scorePosition, transform);

        GameObject coinsFromPrefab = SelveFenUtils.InstantiatePrefab(coins, coinsPosition, transform);

        #region private assignment
        timerLabel = timerFromPrefab.GetComponentInChildren<MultipleTextMeshLabel>();
        pointsLabel = pointsFromPrefab.GetComponentInChildren<MultipleTextMeshLabel>();
        // Reads the multiplier from the points prefab's second child, so that prefab needs at
        // least two children.
        multiplierLabel = pointsFromPrefab.transform.GetChild(1).GetComponentInChildren<MultipleTextMeshLabel>();
        coinsLabel = coinsFromPrefab.GetComponentInChildren<MultipleTextMeshLabel>();
        #endregion

        pauseSpriteButton.onClickedHandler += pauseButtonClicked;

        CollectiblesManager.Instance.ShowConsumableButton();
        // Invoke looks the method up by its name string, so renaming HideConsumableButton stops
        // the hide without a compile error.
        Invoke("HideConsumableButton", 3f);

        if (GameStorageManager.Instance.ContinuesRemaining > 0) {
            lifeContinue = SelveFenUtils.InstantiatePrefab(lifeContinuePrefab, lifeContinuePosition, transform);
            lifeContinue.transform.position = new Vector3(lifeContinue.transform.position.x, lifeContinue.transform.position.y, 20);
        }
    }

    private void HideConsumableButton() {
        CollectiblesManager.Instance.HideButtons();
    }

    public void HideHUD() {
        // The timer and coins are hidden through the label's parent (the created prefab root), but
        // the points and multiplier labels are hidden on their own objects. The power-up clock and
        // frozen overlay are left as they are.
        timerLabel.transform.parent.gameObject.SetActive(false);
        pauseSpriteButton.gameObject.SetActive(false);
        pointsLabel.gameObject.SetActive(false);
        multiplierLabel.gameObject.SetActive(false);
        coinsLabel.transform.parent.gameObject.SetActive(false);

        if (lifeContinue != null)
            lifeContinue.SetActive(false);
    }

    public void RemoveLife() {
        if (lifeContinue != null)
            Destroy(lifeContinue);
    }

    public void DeleteContinueIfNeeded() {
        // Destroys the icon only once the stored count has fallen to exactly zero.
        if (GameStorageManager.Instance.ContinuesRemaining == 0) {
            Destroy(lifeContinue);
        }
    }

    public void ShowClockForTutorial() {
    }

    /// <summary>
    /// Shows that the game is waiting the user stop time to continue
    /// </summary>
    public void ShowWaitText(Action callback) {
        GameObject waitText = SelveFenUtils.InstantiatePrefab(WaitText, cam.ViewportToWorldPoint(new Vector3(0.5f, 0.6f)), gameObject.transform);

        // The Y scale starts at 0 before Show receives the position, the reason (TimeIsUp) and the
        // callback.
        waitText.transform.localScale = new Vector3(0.6f, 0f, 1f);
        waitText.GetComponentInChildren<WaitTextController>().Show(waitText.transform.position, WaytoDie.TimeIsUp, callback);
    }

    /// <summary>
    /// Shows that the game is over
    /// </summary>
    public void ShowGameOverText(Action callback)
    {
        // Same as ShowWaitText except that WaitTextController receives GameOver.
        GameObject waitText = SelveFenUtils.InstantiatePrefab(WaitText, cam.ViewportToWorldPoint(new Vector3(0.5f, 0.6f)), gameObject.transform);

        waitText.transform.localScale = new Vector3(0.6f, 0f, 1f);
        waitText.GetComponentInChildren<WaitTextController>().Show(waitText.transform.position, WaytoDie.GameOver, callback);
    }

    /// <summary>
    /// Método que reativa HUD quando restart/continue
    /// </summary>
    public void ShowHud() {
        timerLabel.transform.parent.gameObject.SetActive(true);
        // button pause
        pauseSpriteButton.gameObject.SetActive(true);
        // gui points on map
        pointsLabel.gameObject.SetActive(true);

        coinsLabel.transform.parent.gameObject.SetActive(true);

        multiplierLabel.gameObject.SetActive(true);
        // Syncs lastLevel so Update does not play the multiplier pulse for a level change made
        // while the HUD was hidden.
        lastLevel = MissionManager.Instance.Level;

        if (lifeContinue != null)
            lifeContinue.SetActive(true);
    }

    private void pauseButtonClicked() {
        Debug.Log("pauseButtonClicked - " + GameManager.Instance.GameState);
        // Pauses only from Play. Update also recomputes blockInput every frame from the state.
        if (GameManager.Instance.GameState == GameState.Play) {
            GameManager.Instance.PauseGame();
            pauseSpriteButton.blockInput = true;
        }
    }

    /// <summary>
    /// Going to the background while playing pauses the game. Coming back while already paused
    /// fires the OnPauseGame audio event.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            if (GameManager.Instance.GameState == GameState.Play) {
                GameManager.Instance.PauseGame();
                pauseSpriteButton.blockInput = true;
            }
        }
        // mute sounds when app resumes from background
        else if (!pauseStatus && GameManager.Instance.GameState == GameState.Pause) {
            MasterAudio.FireCustomEvent("OnPauseGame");
        }
    }

    private void OnApplicationFocus(bool hasFocus) {
        // Mirrors OnApplicationPause, but is driven by focus instead.
        if (!hasFocus && GameManager.Instance.GameState == GameState.Play) {
            GameManager.Instance.PauseGame();
            pauseSpriteButton.blockInput = true;
        }
        else if (hasFocus && GameManager.Instance.GameState == GameState.Pause) {
            MasterAudio.FireCustomEvent("OnPauseGame");
        }
    }

    private void Update() {
        // block or unblock the pause button based on the game state
        if (pauseSpriteButton != null)
            pauseSpriteButton.blockInput = !(GameManager.Instance.GameState == GameState.Play);

        // Timer, coins and multiplier change only during Play. The score below is refreshed in
        // every state.
        if (GameManager.Instance.GameState == GameState.Play) {
            // "F1" with the invariant culture gives one decimal with a dot in any locale: 12.345
            // becomes "12.3".
            timerLabel.Text = (GameManager.Instance.RemainingTime).ToString("F1", CultureInfo.InvariantCulture);

            if (!GameManager.IsOnTutorial) {
                coinsLabel.Text = ScoreManager.Instance.totalCoinsCollected.ToString();

                int level = MissionManager.Instance.Level;
                // Level 3 with 2x score active shows "x6".
                multiplierLabel.Text = "x" + level * (HUDCanvasController.IsUsing2xScore ? 2 : 1);
                // On a level change, the multiplier's size and colour each ping-pong twice over
                // 0.25 s steps.
                if (level != lastLevel) {
                    lastLevel = level;
                    LeanTweenUtil.animateTextMeshSize(multiplierLabel.gameObject, 0.3f, 0.25f).setEase(LeanTweenType.easeOutQuad).setLoopPingPong().setRepeat(2);
                    LeanTweenUtil.animateTextMeshColor(multiplierLabel.gameObject, new Vector3(0, 0, 0), 0.25f).setEase(LeanTweenType.easeOutQuad).setRepeat(2).setLoopPingPong();
                }
            }

            // Escape goes through the same pause path, and only while the button is not blocked.
            if (Input.GetKeyDown(KeyCode.Escape) && pauseSpriteButton.blockInput == false) {
                pauseButtonClicked();
            }
        }

        _pointsText = ScoreManager.Instance.totalScore.ToString();
        // Unity's bool check is false when the label is unassigned or destroyed, for example
        // before StartHUD.
        if (pointsLabel) {
            pointsLabel.Text = _pointsText;
        }
    }

#region FreezeHud
    public void CallFrozenHud() {
        if (!hasFrozen) {
            hasFrozen = true;
            float offset = 0.9f;
            // Viewport (1,1,1) is the top right corner. The overlay starts 0.9 world units above
            // it and bounces down to the corner over 1 s. It has no parent, so HideHUD does not
            // hide it.
            Vector3 frozenPos = cam.ViewportToWorldPoint(Vector3.one);
            frozenPos = new Vector3(frozenPos.x, frozenPos.y + offset, frozenPos.z);
            frozen = SelveFenUtils.InstantiatePrefab(frozenHud, frozenPos, null);
            LeanTween.move(frozen, new Vector2(frozenPos.x, frozenPos.y - offset), 1f).setEase(LeanTweenType.easeInOutBounce);
        }
    }

    public void RemoveFrozen() {
        float offset = 0.9f;
        // Kept aside, so an overlay made by CallFrozenHud meanwhile is not the one destroyed.
        GameObject leaving = frozen;

        LeanTween.move(frozen, new Vector2(frozen.transform.position.x, frozen.transform.position.y + offset) , 1)
            .setEase(LeanTweenType.easeOutExpo)
            .setOnComplete(() => {
                Destroy(leaving);
            });

        // Cleared at once rather than when the slide ends, so CallFrozenHud can make a new overlay
        // while the old one is still leaving.
        hasFrozen = false;
    }
#endregion

#region PowerUps
    /// <summary>
    /// Three cases: with no clock, one is created; with a clock sliding out, that tween is
    /// cancelled and the clock slides back and restarts; with a clock showing, it only restarts.
    /// </summary>
    public void CallPowerUpHud(float duration, PowerUpEnum powerupEnum) {
        if (!hasPowerup) {
            showClockTween(duration, powerupEnum);
        } else {
            if (removeHUDanim != null && LeanTween.isTweening(removeHUDanim.uniqueId)) {
                LeanTween.cancel(powerup, removeHUDanim.uniqueId);
                LeanTween.move(powerup, powerUpClockPosition, 1f).setEase(LeanTweenType.easeOutExpo);
                powerup.GetComponent<PowerUpsClock>().StartClock(duration, powerupEnum);
            } else {
                powerup.GetComponent<PowerUpsClock>().StartClock(duration, powerupEnum);
            }
        }
    }

    private void showClockTween(float duration, PowerUpEnum powerupEnum) {
        hasPowerup = true;
        powerUpClockPosition = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.91f, 0f));
        powerUpClockPosition.z = 0f;
        // The clock starts 1 world unit above its resting spot at the top centre and slides down
        // over 1 s.
        powerup = SelveFenUtils.InstantiatePrefab(powerUpClock, new Vector3(powerUpClockPosition.x, powerUpClockPosition.y + 1f, powerUpClockPosition.z), transform);
        powerup.GetComponent<PowerUpsClock>().StartClock(duration, powerupEnum);
        LeanTween.move(powerup, powerUpClockPosition, 1f).setEase(LeanTweenType.easeOutExpo);
    }

    public void RemovePowerUpHud() {
        Debug.Log("RemovePowerUpHud");
        // some times this call happens twice: a clock already sliding out keeps its one tween and oncomplete
        if (removeHUDanim != null && LeanTween.isTweening(removeHUDanim.uniqueId))
            return;
        // The clock slides 1 unit up over 1 s using LeanTween's estimated time. The completion
        // destroys it and clears hasPowerup, and the handle is kept so CallPowerUpHud can cancel
        // the slide.
        removeHUDanim = LeanTween.move(powerup, new Vector3(powerUpClockPosition.x, powerUpClockPosition.y + 1f, powerUpClockPosition.z), 1f)
            .setUseEstimatedTime(true)
            .setEase(LeanTweenType.easeInCubic)
            .setOnComplete(OnCompleteHideAnimation);
    }

    private void OnCompleteHideAnimation() {
        Destroy(powerup);
        hasPowerup = false;
    }
#endregion

    void OnGUI() {
        // The button appears only while playing from the level editor and not recording.
        if(LevelEditorGlobals.IsInEditor && !LevelEditorGlobals.RecordMode) {
			if(GUI.Button(new Rect(10, 10, 100, 50), "Back to editor")) {
                BackToEditor();
			}
		}        
    }

    private void BackToEditor() {
        // Restores the editor's resolution before loading the "Level Editor" scene by name.
        Screen.SetResolution((int)LevelEditorGlobals.EditorResolution.x, (int)LevelEditorGlobals.EditorResolution.y, Screen.fullScreen);
        Application.LoadLevel("Level Editor");
    }
}
