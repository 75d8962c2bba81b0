/*
 * Shows a countdown, "Time's Up!" or "Game Over!" on a TextMeshProUGUI on this object. Each public
 * entry stops all coroutines first, so only one sequence runs at a time. The coroutines are
 * started by name string. The object's local transform is snapshotted in Start, and each sequence
 * restores it. When a sequence finishes, it reports to parent objects through SendMessageUpwards
 * with OnCountDownFinished or OnTimesUpFinished; neither needs a receiver.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ImageIndicatorController : TimeScaleIndependentUpdate {
    #region Private Variables

        private TextMeshProUGUI _textMeshPro;
        private List<LTDescr> _tweens; 
        private StoreTransform _startTextTransform;

    #endregion
    #region MonoBehaviour Methods

        protected override void Awake() {
            base.Awake();
            _textMeshPro = GetComponent<TextMeshProUGUI>();
            _textMeshPro.text = string.Empty;
            _tweens = new List<LTDescr>();
        }

        private void Start() {
            // The Start* methods restore this snapshot, so they rely on Start having already run.
            _startTextTransform = transform.SaveLocal();
        }

    #endregion

    #region Public Methods

        public void StartCountDownAnimation() {
            StopAllCoroutines();
            StartCoroutine("CountDownAnimation");
        }

        public void StartTimesUpAnimation() {
            StopAllCoroutines();
            _textMeshPro.text = "Time's Up!";
            transform.LoadLocal(_startTextTransform);
            // SendMessage without options needs a StartTeleTypeEffect receiver on this object;
            // otherwise Unity logs an error.
            SendMessage("StartTeleTypeEffect", true);
            StartCoroutine("SendTimesUpFinished");
        }
    
        public void StartGameOverAnimation() {
            StopAllCoroutines();
            _textMeshPro.text = "Game Over!";
            transform.LoadLocal(_startTextTransform);
            SendMessage("StartTeleTypeEffect", true);
            StartCoroutine("SendTimesUpFinished");
        }
    #endregion

    #region Private Methods

        /// <summary>
        /// Shows 5, 4, 3, 2, 1 one second apart, then "Go!" for one more second: about 6 seconds of
        /// scaled time in all.
        /// </summary>
        private IEnumerator CountDownAnimation() {
            var i = 5;
            while(i > 0) {
                _textMeshPro.text = i.ToString();
                i--;
                StartScaleUpAnimation();
                yield return new WaitForSeconds(1f);
            }
            _textMeshPro.text = "Go!";
            SendMessage("StartTeleTypeEffect", false);
            StartScaleUpAnimation();
            yield return new WaitForSeconds(1f);
            _textMeshPro.text = string.Empty;
            transform.LoadLocal(_startTextTransform);
            SendCountDownFinished();
        }

        /// <summary>
        /// The scale is halved from the snapshot, then both axes tween elastically to an absolute 1
        /// in 0.5 s.
        /// </summary>
        private void StartScaleUpAnimation(bool timeScaleIndependent = false) {
            CancelAllTweens();
            transform.LoadLocal(_startTextTransform);
            transform.localScale *= 0.5f;
            _tweens.Add(LeanTween.scaleX(gameObject, 1f, 0.5f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(timeScaleIndependent));
            _tweens.Add(LeanTween.scaleY(gameObject, 1f, 0.5f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(timeScaleIndependent));
        }

        /// <summary>
        /// Earlier scale tweens are cancelled so they do not fight the new ones.
        /// </summary>
        private void CancelAllTweens() {
            for(var i = 0; i < _tweens.Count; i++) {
                _tweens[i].cancel();
            }
            _tweens.Clear();
        }
        
        public void SendCountDownFinished() {
            Debug.Log("SendCountDownFinished");
            // Stopping coroutines here means an early call cuts the countdown short before it
            // reports.
            StopAllCoroutines();
            SendMessageUpwards("OnCountDownFinished", SendMessageOptions.DontRequireReceiver);
        }

        private IEnumerator SendTimesUpFinished() {
            // Waits 3 seconds through the base class's TimeScaleIndependentWaitForSeconds, passing
            // on each step it yields.
            var wait = TimeScaleIndependentWaitForSeconds(3f);
            while (wait.MoveNext()) {
                yield return wait.Current;
            }

            _textMeshPro.text = string.Empty;
            SendMessageUpwards("OnTimesUpFinished", SendMessageOptions.DontRequireReceiver);
        }
    #endregion
}
