/*
 * Runs the coin-pack shop screen. A pack button records the chosen product and then either opens
 * the payment-method screen or starts a store purchase at once. The purchase callback adds coins
 * to the stored player data, or shows a failure message box. Screen changes travel as Unity
 * messages through guiManager and SendMessageUpwards, so handler names must match the strings
 * sent. The isPurchasingProduct flag is shared by purchaseProduct, its callback and the resume
 * check: if the flag is still set after the app resumes from pause and the delay has passed, the
 * purchase is treated as failed.
 */
using UnityEngine;

public class CoinsPacksCanvasController : CanvasController
{
    private const string DEBUG_TAG = "CoinsPacksCanvasController => ";

    /// <summary>
    /// Duration in seconds of each horizontal scroll tween.
    /// </summary>
    private const float moveAnimationSpeed = 0.15f;

    public GameObject ScrollViewContent;
    public GameObject Fade;
    /// <summary>
    /// Distance moved per scroll button press; it is added for left and subtracted for right.
    /// </summary>
    public float scrollVelocity = 1f;

    /// <summary>
    /// Remembers the last explicit fade choice, so that OnCoinsPacksScreenShow(null), for example
    /// after the payment screen, can restore it.
    /// </summary>
    private bool lastShowFade;

    private GameStore.GameStoreManager gameStoreManager;

    /// <summary>
    /// Pack chosen by the last button press; OnPaymentMethodSelected receives only the method and
    /// reads the product from here.
    /// </summary>
    private GameStore.ProductType currentProductType;

    /// <summary>
    /// True from the start of a purchase until its callback runs or the resume check gives up;
    /// OnApplicationPause reads it.
    /// </summary>
    private bool isPurchasingProduct;

    protected override void Awake()
    {
        base.Awake();

        // Purchases and the ProductsAreLoaded check both go through this instance.
        this.gameStoreManager = new GameStore.GameStoreManager();

        // The fade starts hidden and is turned on only through OnCoinsPacksScreenShow.
        this.Fade.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Escape, the Android back key, is ignored while a notification is open, so the key acts
        // on the message box instead.
        if (this.IsVisible && !NotificationsCanvasController.IsShown && Input.GetKeyDown(KeyCode.Escape))
        {
            this.onBackButtonClicked();
        }
    }

    public void OnCoinsPacksScreenHide()
    {
        this.Fade.SetActive(false);

        this.HideScreen();
    }

    public void OnCoinsPacksScreenShow()
    {
        this.OnCoinsPacksScreenShow(null);
    }

    public void OnCoinsPacksScreenShow(bool? showFade)
    {
        // Null keeps the previous fade state; a value both applies it and remembers it.
        if (showFade == null)
        {
            this.Fade.SetActive(this.lastShowFade);
        }
        else
        {
            this.lastShowFade = showFade.Value;
            this.Fade.SetActive(this.lastShowFade);
        }

        // Clears any payment loading overlay left from a purchase before the shop reappears.
        this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHide");

        this.ShowScreen();
    }

    public void OnCoinsPacksBackButtonClicked()
    {
        this.HideScreen();
    }

    public void OnPaymentScreenHide()
    {
        this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHide");

        this.ShowScreen();
    }

    public void OnPaymentMethodSelected(object selectedPaymentMethod)
    {
        // The method arrives boxed through BroadcastMessage, so it is unboxed as int and then cast
        // to the enum; a boxed value with another underlying type would throw
        // InvalidCastException.
        PaymentCanvasController.PaymentMethod paymentMethod = (PaymentCanvasController.PaymentMethod)((int)selectedPaymentMethod);

        // None means the user left the method choice, so the shop is shown again with no purchase.
        if (paymentMethod == PaymentCanvasController.PaymentMethod.None)
        {
            this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHide");

            this.ShowScreen();
        }
        else
        {
            // Operator takes the alternate payment path, and Card takes the regular store path.
            this.purchaseProduct(this.currentProductType, paymentMethod == PaymentCanvasController.PaymentMethod.Operator);
        }
    }

    private void onBackButtonClicked()
    {
        // SendMessageUpwards also reaches this object, so this class's own
        // OnCoinsPacksBackButtonClicked hides the screen.
        this.SendMessageUpwards("OnCoinsPacksBackButtonClicked");
    }

    protected override void HideScreen()
    {
        base.HideScreen();
    }

    private void onLeftScrollButtonClicked()
    {
        Vector3 screenPosition = ScrollViewContent.transform.position;

        // A press during a running tween is dropped, so moves never stack. The target comes from
        // the current position, e.g. x 2 with scrollVelocity 1 moves to 3. Estimated time keeps
        // the tween running even when the time scale is zero.
        if (!LeanTween.isTweening(ScrollViewContent))
        {
            LeanTween.move(ScrollViewContent, new Vector2(screenPosition.x + this.scrollVelocity, screenPosition.y), CoinsPacksCanvasController.moveAnimationSpeed)
                .setEase(LeanTweenType.easeInQuad).setUseEstimatedTime(true);
        }
    }

    private void onRightScrollButtonClicked()
    {
        Vector3 screenPosition = ScrollViewContent.transform.position;

        // Mirror of the left scroll: x 2 with scrollVelocity 1 moves to 1.
        if (!LeanTween.isTweening(ScrollViewContent))
        {
            LeanTween.move(ScrollViewContent, new Vector2(screenPosition.x - this.scrollVelocity, screenPosition.y), CoinsPacksCanvasController.moveAnimationSpeed)
                .setEase(LeanTweenType.easeInQuad).setUseEstimatedTime(true);
        }
    }

    /// <summary>
    /// Each pack button maps to one fixed product type.
    /// </summary>
    private void onFirstCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.FirstCoinsPack);
    }

    private void onSecondCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.SecondCoinsPack);
    }

    private void onThirdCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.ThirdCoinsPack);
    }

    private void onFourthCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.FourthCoinsPack);
    }

    private void onFifthCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.FifthCoinsPack);
    }

    private void onSixthCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.SixthCoinsPack);
    }

    private void onSeventhCoinsPacksButtonClicked()
    {
        this.onCoinsPacksButtonClicked(GameStore.ProductType.SeventhCoinsPack);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume with a purchase still pending, this starts the delayed check. That check fails
        // the purchase if no callback has cleared the flag by then.
        if (!pauseStatus && this.isPurchasingProduct)
        {
            this.StartCoroutine(this.checkPurchase());
        }
    }

    private void onRequestProductsCompleted()
    {
        // Only a failed product load is handled: the shop closes and a message box appears whose
        // callback sends the back message.
        if (!this.gameStoreManager.ProductsAreLoaded)
        {
            this.HideScreen();

            this.SendMessageUpwards("OnRequiredMessageBox", new MessageBoxData()
            {
                message = I18NManager.languageManager.GetTextValue("MessageBox.ProductsNotLoaded"),
                callback = () =>
                {
                    this.onBackButtonClicked();
                }
            });
        }
    }

    private void onCoinsPacksButtonClicked(GameStore.ProductType productType)
    {
        // Stored before branching, so that the payment screen's later answer applies to this pack.
        this.currentProductType = productType;

        GameStore.ProductData productData = GameStore.GameStoreManager.GetProductData(productType);

        // Products that allow the alternate payment let the user choose a method first; other
        // products are bought directly through the store.
        if (productData.IsFortumoEnabled())
        {
            this.HideScreen();

            this.guiManager.BroadcastMessage("OnPaymentScreenShow");
        }
        else
        {
            this.purchaseProduct(productType, false);
        }
    }

    private void purchaseProduct(GameStore.ProductType productType, bool useFortumo)
    {
        // Set before the store call, so that a pause during the purchase finds it pending.
        this.isPurchasingProduct = true;

        GameStore.ProductData productData = GameStore.GameStoreManager.GetProductData(productType);

        GA.API.Design.NewEvent("TryPurchase:" + productType.ToString());

        // Captured by the callback. Once the callback has run, a later failure report is ignored,
        // while a later success still adds coins.
        bool executedOnce = false;

        this.gameStoreManager.BuyProduct(productData.Id, useFortumo, (result, error) =>
        {
            if (executedOnce && !result)
            {
                return;
            }

            this.isPurchasingProduct = false;

            if (result)
            {
                GA.API.Design.NewEvent("ConfirmPurchase:" + productType.ToString());
                // Amount is cast to long, so any fractional part is truncated.
                GA.API.Business.NewEvent("Purchase:" + productType.ToString(), "USD", (long)productData.Amount);

                var storage = Assets.Storage.GameStorageManager.Instance;

                // Player is read, changed and assigned back through the property; the assignment
                // is what gives storage the new total.
                var player = storage.Player;
                player.Coins += productData.Coins;
                storage.Player = player;

                MasterAudio.FireCustomEvent("OnPurchaseSuccessful");

                this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHideSuccess");
            }
            else
            {
                GA.API.Design.NewEvent("PurchaseFailed:" + productType.ToString());

                this.gameStoreManager.ConsumeProduct(productData.Id);

                // The message box callback clears the loading overlay and reopens the shop.
                this.SendMessageUpwards("OnRequiredMessageBox", new MessageBoxData()
                {
                    message = I18NManager.languageManager.GetTextValue("MessageBox.ProductNotPurchased"),
                    callback = () =>
                    {
                        this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHide");

                        this.ShowScreen();
                    }
                });

                MasterAudio.FireCustomEvent("OnPurchaseUnsuccessful");
            }

            executedOnce = true;
        });
    }

    private System.Collections.IEnumerator checkPurchase()
    {
        // Steps the inner routine and yields each of its values in turn, so it runs exactly as
        // checkPurchaseRoutines would.
        var routines = this.checkPurchaseRoutines();
        while (routines.MoveNext())
        {
            yield return routines.Current;
        }
    }

    private System.Collections.IEnumerator checkPurchaseRoutines()
    {
        // Waits 5 s if the payment manager reports a payment in progress, otherwise 10 s.
        yield return new WaitForSeconds(Assets.Scripts.Managers.FortumoManager.Instance.MakingPayment ? 5f : 10f);

        // If the purchase callback cleared the flag during the wait, nothing happens. Otherwise
        // the purchase counts as failed, any running payment is stopped and the failure message is
        // shown.
        if (this.isPurchasingProduct)
        {
            this.isPurchasingProduct = false;

            if (Assets.Scripts.Managers.FortumoManager.Instance.MakingPayment)
            {
                Assets.Scripts.Managers.FortumoManager.Instance.StopPayment();
            }

            this.SendMessageUpwards("OnRequiredMessageBox", new MessageBoxData()
            {
                message = I18NManager.languageManager.GetTextValue("MessageBox.ProductNotPurchased"),
                callback = () =>
                {
                    this.guiManager.BroadcastMessage("OnPaymentLoadingScreenHide");

                    this.ShowScreen();
                }
            });

            MasterAudio.FireCustomEvent("OnPurchaseUnsuccessful");
        }

        yield return null;
    }

    private void su()
    {
        this.onBackButtonClicked();
    }
}
