/*
 * A single message-box canvas. Awake publishes the instance and the static IsShown flag, which
 * other screens check before they act on the back key. ShowMessageBox stores the callbacks from
 * the data and asks its children to build a one-button or two-button box. Each button handler runs
 * its callback at most once, fades out and hides, and hiding clears IsShown.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationsCanvasController : CanvasController
{
    private static NotificationsCanvasController _instance;
    private static bool _isShown;

    public GameObject messageBox;
    /// <summary>
    /// _callback serves the one-button box; _callback1 and _callback2 serve the two buttons.
    /// </summary>
    private System.Action _callback, _callback1, _callback2;

    #region Properties

    public static NotificationsCanvasController Instance
    {
        get { return _instance; }
    }

    public static bool IsShown
    {
        get { return _isShown; }
    }

    #endregion

    #region MonoBehaviour Methods

    protected override void Awake()
    {
        base.Awake();

        _instance = this;
        _isShown = false;
    }

    #endregion

    #region Others Methods

    public void ShowMessageBox(MessageBoxData data)
    {
        this.ShowScreen();
        BroadcastMessage("FadeIn");

        // While a box is open, a new request only shows and fades in again. Its message and
        // callbacks are dropped, and the first box's callbacks stay in effect.
        if (!NotificationsCanvasController.IsShown)
        {
            this._callback = data.callback;
            this._callback1 = data.callbackButton1;
            this._callback2 = data.callbackButton2;

            if (data.isUsing2Buttons)
            {
                BroadcastMessage("Create2ButtonMessageBox", data);
            }
            else
            {
                BroadcastMessage("CreateMessageBox", data.message);
            }
            _isShown = true;
        }
    }

    protected override void HideScreen()
    {
        // Cleared before the base hide, so the next ShowMessageBox accepts new data.
        _isShown = false;
        base.HideScreen();
    }

    public void OnMessageButtonClicked()
    {
        if (this._callback != null)
        {
            // Cleared before the call, so a repeat click or a nested click cannot run the same
            // callback twice.
            var temp = this._callback;
            this._callback = null;

            temp();
        }

        BroadcastMessage("FadeOut");
        this.HideScreen();
    }

    public void OnMessageButton1Clicked()
    {
        if (this._callback1 != null)
        {
            var temp = this._callback1;
            this._callback1 = null;

            temp();
        }

        BroadcastMessage("FadeOut");
        this.HideScreen();
    }

    public void OnMessageButton2Clicked()
    {
        if (this._callback2 != null)
        {
            var temp = this._callback2;
            this._callback2 = null;

            temp();
        }

        BroadcastMessage("FadeOut");
        this.HideScreen();
    }

    #endregion
}
