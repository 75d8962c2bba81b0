using UnityEngine;
using System;

namespace SelveFen.GUI {
    public class MessageBox : MonoBehaviour{

        private static GameObject _messageBox;
        /// <summary>
        /// The message box is created lazily from Resources, centred on the GUI camera, and reused
        /// until onClicked destroys it.
        /// </summary>
        private static GameObject messageBox {
            get {
                if (_messageBox == null) {
                    GameObject reference = Resources.Load<GameObject>("Prefabs/GUI/MessageBox");
                    _messageBox = SelveFenUtils.InstantiatePrefab(reference, new Vector3(0f,0f,1), null);

                    if (guiCamera == null) {
                        guiCamera = GameObject.FindGameObjectWithTag(Tags.GUICamera);
                    }

                    Vector3 position = guiCamera.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
                    position = new Vector3(position.x, position.y, 0);
                    _messageBox.transform.position = position;
                }
                return _messageBox;
            }
        }
        private static GameObject guiCamera;
        public static bool goingToCloseMessageBox = false;

        public static bool isShown;

        private static Action ty;

        /// <summary>
        /// Displays the screen warning as a message box with an "Ok" button to close it.
        /// If having an interface without an "Ok" button is something you're interested.
        /// This method may be overload in the future.
        /// </summary>
        /// <param name="message"></param>
        public static void Show(String message) {
            // The game is frozen while the box is shown. Because of this, both tweens use
            // estimated time so they still play.
            Time.timeScale = 0f;
            messageBox.transform.localScale = Vector3.zero;
            TextMesh textMessage = messageBox.GetComponentInChildren<TextMesh>();
            textMessage.text = message;
            LeanTween.scale(messageBox, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutBounce).setUseEstimatedTime(true);
            // The handler is set on every Show call, so repeated Show calls before closing still
            // leave it once.
            messageBox.GetComponentInChildren<RoundTweenButton>().onClickedHandler = onClicked;
            isShown = true;
            goingToCloseMessageBox = false;

            NotificationsManager.Instance.FadeIn();
        }

        public static void onClicked() {
            goingToCloseMessageBox = true;
            LeanTween.scale(messageBox, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutCubic).setUseEstimatedTime(true).setOnComplete(() => {
                Destroy(_messageBox);
                // The time scale goes back to 1 only after the close tween finishes, even if the
                // game was paused before Show.
                Time.timeScale = 1f;
                isShown = false;
                NotificationsManager.Instance.FadeOut();
            });
        }
    }
}
