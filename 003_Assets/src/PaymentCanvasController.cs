/*
 * Chooses the payment method. The Card and Operator buttons hide this screen, show the loading
 * overlay through guiManager and broadcast the choice from the parent down to
 * OnPaymentMethodSelected handlers. Back broadcasts OnPaymentScreenHide to the whole GUI.
 */
using UnityEngine;

public class PaymentCanvasController : CanvasController
{
    private const string DEBUG_TAG = "PaymentCanvasController => ";

    public GameObject Fade;

    /// <summary>
    /// Sent boxed through BroadcastMessage and unboxed as int by the receiver, so the underlying
    /// type must stay int; None (0) means no method was chosen.
    /// </summary>
    public enum PaymentMethod
    {
        None = 0,
        Card,
        Operator
    }

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The back key is skipped while NotificationsManager reports an open notification.
        if (this.IsVisible && !NotificationsManager.IsShown && Input.GetKeyDown(KeyCode.Escape))
        {
            this.onBackButtonClicked();
        }
    }

    public void OnPaymentScreenHide()
    {
        this.HideScreen();
    }

    public void OnPaymentScreenShow()
    {
        this.ShowScreen();
    }

    private void onBackButtonClicked()
    {
        // Sent through guiManager, so this screen and the shop both get the hide message, and the
        // shop shows itself again.
        this.guiManager.BroadcastMessage("OnPaymentScreenHide");
    }

    private void onCardButtonClicked()
    {
        this.HideScreen();

        this.guiManager.BroadcastMessage("OnPaymentLoadingScreenShow");

        this.transform.parent.BroadcastMessage("OnPaymentMethodSelected", PaymentCanvasController.PaymentMethod.Card);
    }

    private void onOperatorButtonClicked()
    {
        this.HideScreen();

        this.guiManager.BroadcastMessage("OnPaymentLoadingScreenShow");

        this.transform.parent.BroadcastMessage("OnPaymentMethodSelected", PaymentCanvasController.PaymentMethod.Operator);
    }

    private void HidePaymentFade()
    {
        this.Fade.SetActive(false);
    }
    private void ShowPaymentFade()
    {
        this.Fade.SetActive(true);
    }
}
