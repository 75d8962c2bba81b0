/*
 * Runs a two-page in-game store drawn with immediate-mode GUI: a power-up page where the player
 * steps through store items with arrows and spends stored coins, and a coin-pack page that lists
 * purchasable packs in a horizontal scroll viewer. OnGUI draws the page chosen by
 * CoinsPacksScreenEnabled and writes the hit rectangles of arrows and buttons into fields, and
 * Update tests a single-touch press against those rectangles to change item, switch page, spend
 * coins or start a product purchase. Coin balance, owned items and power-up levels come from
 * GameStorageManager and are written back after each purchase, while GameStoreManager supplies
 * item and product data and performs purchases. Start must run CreateHomeAndBackButtons before the
 * property setter is used, because the setter tweens those buttons. Closing goes through
 * HomeButtonPressed, then ExitScreen, then the registered close callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Leaderboards.UI;
using Assets.Scripts.GUI;
using Assets.Scripts.Managers;
using Assets.Storage;
using Assets.Storage.Models;
using GameStore;

/// <summary>
/// Start, OnGUI and Update share the layout fields below, and Update hit-tests only against
/// rectangles written while drawing, so a page must have been drawn once before its touches can
/// register.
/// </summary>
public class GameStoreScreen : MonoBehaviour
{
    private const string DEBUG_TAG = "GameStoreScreen => ";

    /// <summary>
    /// Degrees added to the glow rotation on every OnGUI call; the same 0.1 is also used as a
    /// fraction in several layouts, such as raising the item icon by a tenth of its height, so
    /// changing it moves those elements too.
    /// </summary>
    private const float itemGlowAngleVelocity = 0.1f;

    /// <summary>
    /// Fraction of the arrow texture size, applied after backgroundScale, for both arrow buttons;
    /// on a 2048-wide screen (scale 2) a 200-pixel arrow texture draws 100 pixels wide.
    /// </summary>
    private const float arrowScale = 0.25f;
    /// <summary>
    /// Viewport heights for the sprite buttons: home starts above the top edge at 1.1 and slides
    /// down to 0.9, while back is placed straight at 0.9.
    /// </summary>
    private const float finalY = 0.9f;
    private const float initialY = 1.1f;

    /// <summary>
    /// Viewport x shared by the home and back buttons, so both occupy the same corner and the
    /// property setter swaps them by scale alone.
    /// </summary>
    private const float homeButtonX = 0.93f;
    /// <summary>
    /// Reference width for all GUI sizing: backgroundScale is Screen.width divided by this, so a
    /// 1024-pixel screen gives 1 and 1536 gives 1.5, and font sizes such as 50 * backgroundScale
    /// follow it.
    /// </summary>
    private const int backgroundTextureWidth = 1024;
    
    /// <summary>
    /// Reference size behind homeButtonRect at 0.2 of backgroundScale; that rect is never drawn or
    /// hit-tested, it only anchors the description box and the coin-pack container below the sprite
    /// home button.
    /// </summary>
    private const int navigationButtonWidth = 211;
    private const int navigationButtonHeight = 205;

    /// <summary>
    /// Label colours: the first for the coin count and item title, the second for the item
    /// description, the third for the level label over the item card.
    /// </summary>
    private readonly Color yellowColor = new Color(1, 185f/255, 85f/255);
    private readonly Color grayColor = new Color(195f/255, 198f/255, 199f/255);
    private readonly Color powerUpIndexColor = new Color(250f/255, 196f/255, 100f/255);

    private Texture2D itemGlowTexture;
    private Texture2D rightLeftArrowButtonTexture;
    private Texture2D itemBackgroundTexture;

    private Texture2D magnetTexture;
    private Texture2D continueTexture;
    private Texture2D timeFreezerTexture;
    private Texture2D headStartTexture;
    private Texture2D coinsMultiplierTexture;
    private Texture2D pointsMultiplierTexture;

    /// <summary>
    /// Per-item icon and its size as a fraction of the item card; DrawPowerUpsScreen indexes both
    /// by currentItem, so every type the arrows can reach needs an entry in each.
    /// </summary>
    private Dictionary<GameStoreManager.StoreItemType, Texture2D> itemsTextures;
    private Dictionary<GameStoreManager.StoreItemType, float> itemsScale;
    private Texture2D itemShadowTexture;

    private Texture2D woodyCoinTexture;
    private Texture2D woodyCoinGlowTexture;
    private Texture2D buyCoinsButtonTexture;
    private Texture2D buyItemButtonTexture;
    private Texture2D maxLabelTexture;
    private Texture2D itemDescriptionBoxTexture;
    private Texture2D coinsPacksScrollviewerBackgroundTexture;
    private Texture2D coinPackItemBackgroundTexture;

    /// <summary>
    /// Hit rectangles in GUI coordinates (origin top left), rewritten by whichever page OnGUI last
    /// drew and tested in Update; the arrow rects are shared by both pages.
    /// </summary>
    private Rect leftArrowButtonRect;
    private Rect rightArrowButtonRect;
    private Rect buyCoinsButtonRect;
    private Rect buyItemButtonRect;
    private Rect homeButtonRect;

    /// <summary>
    /// Drawn over the coin-pack page while products are loading or a purchase is pending.
    /// </summary>
    private LoadingView loadingView;

    private ScrollViewer coinsPacksScrollViewer;

    /// <summary>
    /// Recomputed from Screen.width by each page draw, then reused by DrawPacks,
    /// VerifyPressedProduct and the content size set in Update.
    /// </summary>
    private float backgroundScale;
    private float itemGlowAngle;
    /// <summary>
    /// Selected store item; Update rebuilds it from its underlying number, which the wrap keeps
    /// between 1 and GameStoreManager.StoreItems.Length.
    /// </summary>
    private GameStoreManager.StoreItemType currentItem;
    
    /// <summary>
    /// Coin balance shown on screen, loaded in Start and updated together with the stored Player
    /// after each purchase.
    /// </summary>
    private int playerCoins;
    /// <summary>
    /// Index into the current item's Levels array for the next purchase, set by
    /// UpdateCurrentItemData; both the shown price and the charged price read it.
    /// </summary>
    private int nextLevelIndex;

    /// <summary>
    /// Text of the level label: L plus the next level's number for power-ups, X plus the owned
    /// count for consumables.
    /// </summary>
    private GUIContent powerUpLevelIndexContent;
    private GUIStyle textStyle;

    /// <summary>
    /// Invoked by ExitScreen with this GameObject; set through RegisterCloseCallback.
    /// </summary>
    private Action<GameObject> _onCloseCallback;

    /// <summary>
    /// Set once the exit tween starts; it stops further home clicks and all of Update's input
    /// handling.
    /// </summary>
    private bool homeButtonPressed;
    /// <summary>
    /// False when a power-up is at its last level or a consumable count has reached Levels.Length;
    /// the page then shows the max badge and BuyPowerUp returns at once.
    /// </summary>
    private bool canBuyMorePowerUps;
    private bool mouseIsDown;
    /// <summary>
    /// True from PurchaseItem until the purchase callback or the resume timeout clears it; while
    /// set, the loading view shows and coin-pack taps and scrolling are skipped.
    /// </summary>
    private bool isPurchasingProduct;

    private int currentScreenWidth;
    private int currentScreenHeight;

    /// <summary>
    /// Which page is shown; change it through the property so the home and back buttons follow.
    /// </summary>
    private bool coinsPacksScreenEnabled;
    /// <summary>
    /// Seven coin packs built in Start; DrawPacks writes each BuyButtonRect in scroll-content
    /// coordinates and VerifyPressedProduct tests taps against them.
    /// </summary>
    private CoinPackData[] packs;

    /// <summary>
    /// Display data of one coin pack; Coins holds the product's name, which is drawn as the label
    /// beside the coin icon.
    /// </summary>
    private struct CoinPackData
    {
        public string Id;
        public string Coins;
        public string Price;
        public Texture2D Image;
        /// <summary>
        /// Buy button position inside the scroll content, written by DrawPacks only for packs it
        /// has drawn.
        /// </summary>
        public Rect BuyButtonRect;
    }

    private GameStoreManager gameStoreManager;
    private GameObject homeButtonGameObject;
    private GameObject backButtonGameObject;
    private SpriteButton homeSpriteButton;
    private SpriteButton backSpriteButton;
    /// <summary>
    /// Scales the buttons had as instantiated, restored whenever a button is shown again after
    /// being shrunk to zero.
    /// </summary>
    private Vector3 defaultHomeSpriteButtonLocalScale;
    private Vector3 defaultBackSpriteButtonLocalScale;

    /// <summary>
    /// Assigning runs the button animation even when the value is unchanged, which
    /// OnNotificationManagerShownChanged relies on to refresh the buttons.
    /// </summary>
    public bool CoinsPacksScreenEnabled 
    { 
        get { return coinsPacksScreenEnabled; }
        set
        {
            coinsPacksScreenEnabled = value;
            
            // While a notification is up both buttons are locked and shrink after half a second,
            // so nothing behind the message box can be pressed.
            if (NotificationsManager.IsShown)
            {
                homeSpriteButton.blockInput = true;
                backSpriteButton.blockInput = true;

                // Estimated time makes these tweens run on real time rather than scaled game time.
                LeanTween.scale(homeButtonGameObject, Vector3.zero, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInExpo).setDelay(0.5f);
                LeanTween.scale(backButtonGameObject, Vector3.zero, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInExpo).setDelay(0.5f);
            }
            else
            {
                // Coin-pack page: home shrinks at once, back grows after a half-second delay and
                // unlocks only when its own tween ends, so back input waits about one second.
                if (coinsPacksScreenEnabled)
                {
                    backSpriteButton.blockInput = true;
                    LeanTween.scale(homeButtonGameObject, Vector3.zero, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInExpo);

                    if (!NotificationsManager.IsShown)
                    {
                        LeanTween.scale(backButtonGameObject, defaultBackSpriteButtonLocalScale, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutExpo).setDelay(0.5f).setOnComplete(() =>
                                { backSpriteButton.blockInput = false; }
                        );
                    }

                    homeSpriteButton.blockInput = true;
                }
                else
                {
                    // Power-up page mirrors the other case: home grows back and unlocks after its
                    // tween, while back shrinks at once and stays locked.
                    homeSpriteButton.blockInput = true;
                    
                    if (!NotificationsManager.IsShown)
                    {
                        LeanTween.scale(homeButtonGameObject, defaultHomeSpriteButtonLocalScale, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutExpo).setDelay(0.5f).setOnComplete(() =>
                                { homeSpriteButton.blockInput = false; }
                        );
                    }

                    LeanTween.scale(backButtonGameObject, Vector3.zero, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInExpo);
                    backSpriteButton.blockInput = true;
                }
            }
        }
    }

	private void Awake()
	{
        // Keeps the display from dimming while the store is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Static subscription, removed in ExitScreen; it re-applies the button state whenever a
        // notification opens or closes.
        NotificationsManager.IsShownChanged += OnNotificationManagerShownChanged;
	}

    /// <summary>
    /// Instantiates the home and back sprite buttons under this object, on the GUI camera's layer
    /// so that camera renders them, and wires their click handlers.
    /// </summary>
    private void CreateHomeAndBackButtons()
    {
        GameObject guiCameraGameObject = GameObject.FindGameObjectWithTag(Tags.GUICamera);
        gameObject.layer = guiCameraGameObject.layer;

        GameObject homeButtonPrefab = Resources.Load("Prefabs/GUI/HomeScreen/ButtonHome") as GameObject;
        homeButtonGameObject = SelveFenUtils.InstantiatePrefab(homeButtonPrefab, Vector3.zero, transform);
        homeButtonGameObject.layer = guiCameraGameObject.layer;

        GameObject backButtonPrefab = Resources.Load("Prefabs/GUI/HomeScreen/ButtonBack") as GameObject;
        backButtonGameObject = SelveFenUtils.InstantiatePrefab(backButtonPrefab, Vector3.zero, transform);
        backButtonGameObject.layer = guiCameraGameObject.layer;

        homeSpriteButton = homeButtonGameObject.GetComponent<SpriteButton>();
        // Home starts above the screen at viewport y 1.1 and drops to 0.9 over one second with an
        // elastic ease; it stays locked until the setter call below unlocks it after its scale
        // tween.
        homeSpriteButton.transform.position = guiCameraGameObject.camera.ViewportToWorldPoint(new Vector3(homeButtonX, initialY, 1f));
        defaultHomeSpriteButtonLocalScale = homeSpriteButton.transform.localScale;
        homeSpriteButton.blockInput = true;
        LeanTween.move(homeSpriteButton.gameObject, guiCameraGameObject.camera.ViewportToWorldPoint(new Vector3(homeButtonX, finalY, 1f)), 1f).setEase(LeanTweenType.easeOutElastic);
        // Clicks are ignored while a notification is up, so a message box can't be bypassed, and
        // once the exit has started, so it runs once.
        homeSpriteButton.onClickedHandler += () =>
            {
                if (!NotificationsManager.IsShown && !homeButtonPressed)
                    HomeButtonPressed(); 
            };

        backSpriteButton = backButtonGameObject.GetComponent<SpriteButton>();
        backSpriteButton.transform.position = guiCameraGameObject.camera.ViewportToWorldPoint(new Vector3(homeButtonX, finalY, 1f));
        defaultBackSpriteButtonLocalScale = backSpriteButton.transform.localScale;
        // Back starts invisible at its final spot; only its scale animates from here on.
        backButtonGameObject.transform.localScale = Vector3.zero;
        // Runs the setter's power-up branch, which restores and unlocks home and keeps back shrunk
        // and locked.
        CoinsPacksScreenEnabled = false;
        
        // Back only returns to the power-up page, and does nothing while a message box is up.
        backSpriteButton.onClickedHandler += () =>
            {
                if (!NotificationsManager.IsShown)
                    CoinsPacksScreenEnabled = false;
            };
    }
    
    /// <summary>
    /// Starts the exit: home shrinks over half a second and then ExitScreen runs; the flag set here
    /// blocks Update and further home clicks right away.
    /// </summary>
    private void HomeButtonPressed()
    {
        LeanTween.scale(homeButtonGameObject, Vector3.zero, 0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInExpo).setOnComplete(ExitScreen);

        homeButtonPressed = true;
    }

    /// <summary>
    /// Unsubscribes from the static event first, so it holds no reference to this screen once the
    /// close callback has it.
    /// </summary>
    private void ExitScreen()
    {
        NotificationsManager.IsShownChanged -= OnNotificationManagerShownChanged;

        if (_onCloseCallback != null)
            _onCloseCallback(gameObject);
    }

    /// <summary>
    /// Builds the buttons, textures, lookup tables, scroll viewer and pack data, then caches the
    /// stored coin balance; the order of some steps matters, as noted below.
    /// </summary>
    private void Start()
    {
        // Comes first so the button fields exist before anything assigns CoinsPacksScreenEnabled.
        CreateHomeAndBackButtons();

        gameStoreManager = new GameStoreManager();

        itemGlowTexture = Resources.Load<Texture2D>("Sprites/brilho_fundo_itens");
        rightLeftArrowButtonTexture = Resources.Load<Texture2D>("Sprites/seta");
        itemBackgroundTexture = Resources.Load<Texture2D>("Sprites/item_background");
        
        magnetTexture = Resources.Load<Texture2D>("Sprites/magneto_icone");
        continueTexture = Resources.Load<Texture2D>("Sprites/continue_icone");
        timeFreezerTexture = Resources.Load<Texture2D>("Sprites/timer_icon");
        headStartTexture = Resources.Load<Texture2D>("Sprites/boost_icon");
        coinsMultiplierTexture = Resources.Load<Texture2D>("Sprites/2xCoins_icone");
        pointsMultiplierTexture = Resources.Load<Texture2D>("Sprites/2xPts_icone");

        itemsTextures = new Dictionary<GameStoreManager.StoreItemType, Texture2D>()
        {
            {GameStoreManager.StoreItemType.MagnetPowerUp, magnetTexture},
            {GameStoreManager.StoreItemType.SecondChanceConsumable, continueTexture},
            {GameStoreManager.StoreItemType.TimeFreezePowerUp, timeFreezerTexture},
            {GameStoreManager.StoreItemType.HeadStartConsumable, headStartTexture},
            {GameStoreManager.StoreItemType.DoubleCoinsPowerUp, coinsMultiplierTexture},
            {GameStoreManager.StoreItemType.PointsMultiplierConsumable, pointsMultiplierTexture}
        };

        itemsScale = new Dictionary<GameStoreManager.StoreItemType, float>()
        {
            {GameStoreManager.StoreItemType.MagnetPowerUp, 0.45f},
            {GameStoreManager.StoreItemType.SecondChanceConsumable, 0.45f},
            {GameStoreManager.StoreItemType.TimeFreezePowerUp, 0.39f},
            {GameStoreManager.StoreItemType.HeadStartConsumable, 0.5f},
            {GameStoreManager.StoreItemType.DoubleCoinsPowerUp, 0.5f},
            {GameStoreManager.StoreItemType.PointsMultiplierConsumable, 0.5f}
        };

        itemShadowTexture = Resources.Load<Texture2D>("Sprites/sombra_itens");

        woodyCoinTexture = Resources.Load<Texture2D>("Sprites/moeda_loja");
        woodyCoinGlowTexture = Resources.Load<Texture2D>("Sprites/bg_buyCoins");
        buyCoinsButtonTexture = Resources.Load<Texture2D>("Sprites/buyCoins");
        buyItemButtonTexture = Resources.Load<Texture2D>("Sprites/buy_item_button");
        maxLabelTexture = Resources.Load<Texture2D>("Sprites/max");
        itemDescriptionBoxTexture = Resources.Load<Texture2D>("Sprites/box_loja");
        currentItem = GameStoreManager.StoreItemType.MagnetPowerUp;

        // Must exist before UpdateCurrentItemData, which writes its text for the starting magnet
        // item.
        powerUpLevelIndexContent = new GUIContent();
        UpdateCurrentItemData();

        textStyle = new GUIStyle();
        textStyle.font = Resources.Load("Fonts/TrueType/KOMTITA", typeof(Font)) as Font;

        coinsPacksScrollviewerBackgroundTexture = Resources.Load<Texture2D>("Sprites/bg_ranking");
        coinPackItemBackgroundTexture = Resources.Load<Texture2D>("Sprites/bg_coins");

        loadingView = new LoadingView();

        // Horizontal scroller for the packs; BoundingBox is set on every coin-pack draw and
        // ContentsSize on every Update.
        coinsPacksScrollViewer = new ScrollViewer();
        coinsPacksScrollViewer.Mode = ScrollViewer.ScrollViewerMode.Horizontally;
        coinsPacksScrollViewer.UserInputEnabled = true;
        coinsPacksScrollViewer.ContentsOffset = Vector2.zero;
        coinsPacksScrollViewer.MaximumScrollVelocity = 100;

        // Each pack reads GetProductData three times, for id, name and price; the name becomes the
        // coin label and the id is what PurchaseItem receives.
        packs = new []
        {
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.FirstCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.FirstCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.FirstCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_01")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.SecondCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.SecondCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.SecondCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_02")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.ThirdCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.ThirdCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.ThirdCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_03")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.FourthCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.FourthCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.FourthCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_04")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.FifthCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.FifthCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.FifthCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_05")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.SixthCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.SixthCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.SixthCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_06")
            },
            new CoinPackData
            {
                Id = GameStoreManager.GetProductData(ProductType.SeventhCoinsPack).Id,
                Coins = GameStoreManager.GetProductData(ProductType.SeventhCoinsPack).Name,
                Price = GameStoreManager.GetProductData(ProductType.SeventhCoinsPack).Price,
                Image = Resources.Load<Texture2D>("Sprites/coinsPacks_07")
            }
        };

        // Cached balance; this screen's purchase paths update it alongside the stored Player.
        playerCoins = GameStorageManager.Instance.Player.Coins;
    }

    /// <summary>
    /// Draws nothing while a notification or mission is shown, so the hit rects keep the values
    /// from the last page that was drawn.
    /// </summary>
    private void OnGUI()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        if (screenWidth != currentScreenWidth || screenHeight != currentScreenHeight)
        {
            currentScreenWidth = screenWidth;
            currentScreenHeight = screenHeight;
        }

        if (NotificationsManager.IsShown || NotificationsManager.IsMissionShown)
            return;

        // One page per call; each recomputes backgroundScale and rewrites the shared arrow rects.
        if (CoinsPacksScreenEnabled)
            DrawCoinsPacksScreen();
        else
            DrawPowerUpsScreen();
    }

    /// <summary>
    /// Lays out the coin-pack page from the screen size: a container below homeButtonRect, a
    /// shadowed title, the scroll viewer with the packs, an arrow on each side, and the loading
    /// overlay.
    /// </summary>
    private void DrawCoinsPacksScreen()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Rect screenRect = new Rect(0, 0, (float)screenWidth, (float)screenHeight);

        backgroundScale = screenRect.width * 1f / backgroundTextureWidth;

        Matrix4x4 originalMatrix = GUI.matrix;

        // Worked at 2048 wide (scale 2): width 211*2*0.2 = 84.4, x = 2048 - 84.4 - 35 = 1928.6, y
        // 40, height 82, so yMax is 122.
        homeButtonRect = new Rect(screenWidth - navigationButtonWidth * backgroundScale * 0.2f - 35, 40, navigationButtonWidth * backgroundScale * 0.2f, navigationButtonHeight * backgroundScale * 0.2f);

        // 5% side margins and 15% of the height split above and below; at 2048x1536 with yMax 122
        // the container is x 102.4, y 237.2, width 1843.2, height 1183.6.
        float widthOffset = screenWidth * 0.05f;
        float heightOffset = screenHeight * 0.15f;
        Rect scrollviewerContainerRect = new Rect(widthOffset, homeButtonRect.yMax + heightOffset / 2, screenWidth - widthOffset * 2, screenHeight - homeButtonRect.yMax - heightOffset);
        GUI.DrawTexture(scrollviewerContainerRect, coinsPacksScrollviewerBackgroundTexture, ScaleMode.StretchToFill, true, 1f);

        /* SCREEN TITLE */
        textStyle.fontSize = (int)Math.Floor(50 * backgroundScale);
        textStyle.alignment = TextAnchor.UpperCenter;
        // Drawn twice, black and then white 3 pixels higher, which gives the title a drop shadow;
        // the other labels use the same pattern.
        textStyle.normal.textColor = Color.black;
        string screenTitle = I18NManager.languageManager.GetTextValue("Store.Text.BuyCoinsTitle");
        Vector2 titleSize = textStyle.CalcSize(new GUIContent(screenTitle));
        Rect labelRect = new Rect((screenWidth - titleSize.x) / 2, 0.02f * screenHeight, titleSize.x, titleSize.y);
        GUI.Label(labelRect, screenTitle, textStyle);
        
        textStyle.normal.textColor = Color.white;
        labelRect = new Rect((screenWidth - titleSize.x) / 2, 0.02f * screenHeight - 3, titleSize.x, titleSize.y);
        GUI.Label(labelRect, screenTitle, textStyle);

        /* COINS PACKS SCROLLVIEWER */
        float coinsPacksScrollviewerWidth = scrollviewerContainerRect.width * 0.75f;

        // The viewer takes the middle 75% of the container's width and all of its height; the
        // arrows sit outside it.
        coinsPacksScrollViewer.BoundingBox = new Rect(scrollviewerContainerRect.x + (scrollviewerContainerRect.width - coinsPacksScrollviewerWidth) / 2, scrollviewerContainerRect.y, coinsPacksScrollviewerWidth, scrollviewerContainerRect.height);
        // Inside the scroll view, drawing happens in content coordinates shifted by
        // ContentsOffset, which is why DrawPacks places the first pack at x 0.
        GUI.BeginScrollView(coinsPacksScrollViewer.BoundingBox, coinsPacksScrollViewer.ContentsOffset, coinsPacksScrollViewer.ContentsSize, GUIStyle.none, GUIStyle.none);
        {
            DrawPacks();
        }
        GUI.EndScrollView(false);

        /* SCROLLVIEWER ARROWS */
        float arrowButtonMargin = coinsPacksScrollViewer.BoundingBox.width * 0.03f;
        // Left arrow sits a 3% margin left of the viewer, centred vertically, and is the
        // right-pointing texture rotated 180 degrees about its own centre; the matrix is restored
        // so later draws are not rotated.
        leftArrowButtonRect = new Rect(coinsPacksScrollViewer.BoundingBox.x - rightLeftArrowButtonTexture.width * backgroundScale * arrowScale - arrowButtonMargin, coinsPacksScrollViewer.BoundingBox.y + (coinsPacksScrollViewer.BoundingBox.height - rightLeftArrowButtonTexture.height * backgroundScale * arrowScale) / 2, rightLeftArrowButtonTexture.width * backgroundScale * arrowScale, rightLeftArrowButtonTexture.height * backgroundScale * arrowScale);
        originalMatrix = GUI.matrix;

        GUIUtility.RotateAroundPivot(180, new Vector2(leftArrowButtonRect.xMin + leftArrowButtonRect.width * 0.5f, leftArrowButtonRect.yMin + leftArrowButtonRect.height * 0.5f));
        GUI.DrawTexture(leftArrowButtonRect, rightLeftArrowButtonTexture, ScaleMode.ScaleToFit, true, 0f);
        GUI.matrix = originalMatrix;

        // Right arrow mirrors the left one on the other side, drawn without rotation.
        rightArrowButtonRect = new Rect(coinsPacksScrollViewer.BoundingBox.x + coinsPacksScrollViewer.BoundingBox.width + arrowButtonMargin, coinsPacksScrollViewer.BoundingBox.y + (coinsPacksScrollViewer.BoundingBox.height - rightLeftArrowButtonTexture.height * backgroundScale * arrowScale) / 2, rightLeftArrowButtonTexture.width * backgroundScale * arrowScale, rightLeftArrowButtonTexture.height * backgroundScale * arrowScale);
        GUI.DrawTexture(rightArrowButtonRect, rightLeftArrowButtonTexture, ScaleMode.ScaleToFit, true, 0f);

        /* PRODUCTS NOT LOADED */
        if (!gameStoreManager.ProductsAreLoaded || isPurchasingProduct)
            loadingView.OnGUI();
    }

    /// <summary>
    /// Lays out the power-up page: rotating glow, item card with level label or max badge, icon and
    /// shadow, arrows, coin balance, buy-coins button, and a description box with the buy button
    /// and next-level price.
    /// </summary>
    private void DrawPowerUpsScreen()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Rect screenRect = new Rect(0, 0, (float)screenWidth, (float)screenHeight);

        backgroundScale = screenRect.width * 1f / backgroundTextureWidth;

        Matrix4x4 originalMatrix = GUI.matrix;

        /* ITEM GLOW BACKGROUND */
        Rect itemGlowContainer = new Rect(0, 0, screenWidth * 0.6f, screenHeight);
        // The glow fills the left 60% of the screen and turns about its centre; the angle grows by
        // 0.1 degrees per OnGUI call, which Unity makes more than once per frame, and wraps at
        // 360.
        GUIUtility.RotateAroundPivot(itemGlowAngle, new Vector2(itemGlowContainer.xMin + itemGlowContainer.width * 0.5f, itemGlowContainer.yMin + itemGlowContainer.height * 0.5f));
        GUI.DrawTexture(itemGlowContainer, itemGlowTexture, ScaleMode.ScaleToFit, true, 1f);
        GUI.matrix = originalMatrix;
        itemGlowAngle = (itemGlowAngle + itemGlowAngleVelocity) % 360f;

        /* ITEM BACKGROUND */
        float itemWidth = itemGlowContainer.width * 0.5f;
        // Card is half the glow width with its height from the texture's aspect ratio; a 400x500
        // texture on a 600-wide card gives a height of 600 / 0.8 = 750.
        float itemHeight = itemWidth / ((float)itemBackgroundTexture.width / (float)itemBackgroundTexture.height);
        Rect itemRect = new Rect(itemGlowContainer.x + (itemGlowContainer.width - itemWidth) / 2, itemGlowContainer.y + (itemGlowContainer.height - itemHeight) / 2, itemWidth, itemHeight);
        GUI.DrawTexture(itemRect, itemBackgroundTexture, ScaleMode.ScaleToFit, true, 0f);

        /* ITEM LEVEL */
        if (canBuyMorePowerUps)
        {
            // Level label sits 28% of the card height above its bottom edge, nudged 3 pixels
            // right, with the usual shadow copy.
            textStyle.fontSize = (int)Math.Floor(59 * backgroundScale);
            textStyle.alignment = TextAnchor.MiddleCenter;
            textStyle.normal.textColor = Color.black;
            Vector2 itemLevelSize = textStyle.CalcSize(powerUpLevelIndexContent);
            Rect itemLevelLabelRect = new Rect(itemRect.x + (itemRect.width - itemLevelSize.x) / 2 + 3, itemRect.yMax - itemRect.height * 0.28f, itemLevelSize.x, itemLevelSize.y);
            GUI.Label(itemLevelLabelRect, powerUpLevelIndexContent, textStyle);
        
            textStyle.normal.textColor = powerUpIndexColor;
            itemLevelLabelRect = new Rect(itemLevelLabelRect.x, itemLevelLabelRect.y - 3, itemLevelLabelRect.width, itemLevelLabelRect.height);
            GUI.Label(itemLevelLabelRect, powerUpLevelIndexContent, textStyle);
        }
        else
        {
            // Max badge is 55% of the card width, aspect ratio from its texture, placed 33.8% of
            // the card height above the bottom.
            float maxIndexWidth = itemRect.width * 0.55f;
            float maxIndexHeight = maxIndexWidth / ((float)maxLabelTexture.width / (float)maxLabelTexture.height);

            Rect maxIndexRect = new Rect(itemRect.x + (itemRect.width - maxIndexWidth) / 2 + 4, itemRect.yMax - itemRect.height * 0.338f, maxIndexWidth, maxIndexHeight);
            GUI.DrawTexture(maxIndexRect, maxLabelTexture, ScaleMode.ScaleToFit, true, 0f);
        }

        /* ITEM SHADOW */
        Rect itemShadowContainer = new Rect(itemRect.x + (itemRect.width - itemRect.width * 0.6f) / 2, screenHeight - itemShadowTexture.height * 0.5f, itemRect.width * 0.6f, itemShadowTexture.height * 0.5f);
        // Shadow is 60% of the card width, centred under it, and pinned to the bottom of the
        // screen at half the texture's height.
        GUI.DrawTexture(itemShadowContainer, itemShadowTexture, ScaleMode.ScaleToFit, true, 0f);

        // Both dictionary lookups throw KeyNotFoundException if currentItem has no entry.
        float itemScale = itemsScale[currentItem];
        Texture2D currentItemTexture = itemsTextures[currentItem];

        /* ITEM IMAGE */
        Rect itemImageContainer = new Rect(itemRect.x + (itemRect.width - itemRect.width * itemScale) / 2, itemRect.y + (itemRect.height - itemRect.height * itemScale) / 2 - itemRect.height * itemScale * itemGlowAngleVelocity, itemRect.width * itemScale, itemRect.height * itemScale);
        // Icon is itemScale of the card, centred, then raised by a tenth of its own height; a
        // 300-high card at 0.5 gives a 150-high icon lifted 15 pixels.
        GUI.DrawTexture(itemImageContainer, currentItemTexture, ScaleMode.ScaleToFit, true, 0f);

        /* ARROWS */
        float horizontalMargin = itemRect.width * 0.15f;
        // Arrows sit 15% of the card width outside each side of the card, centred on its height.
        leftArrowButtonRect = new Rect(itemRect.x - rightLeftArrowButtonTexture.width * backgroundScale * arrowScale - horizontalMargin, itemRect.y + (itemRect.height - rightLeftArrowButtonTexture.height * backgroundScale * arrowScale) / 2, rightLeftArrowButtonTexture.width * backgroundScale * arrowScale, rightLeftArrowButtonTexture.height * backgroundScale * arrowScale);
        originalMatrix = GUI.matrix;
        GUIUtility.RotateAroundPivot(180, new Vector2(leftArrowButtonRect.xMin + leftArrowButtonRect.width * 0.5f, leftArrowButtonRect.yMin + leftArrowButtonRect.height * 0.5f));
        GUI.DrawTexture(leftArrowButtonRect, rightLeftArrowButtonTexture, ScaleMode.ScaleToFit, true, 0f);
        GUI.matrix = originalMatrix;

        rightArrowButtonRect = new Rect(itemRect.x + itemRect.width + horizontalMargin, itemRect.y + (itemRect.height - rightLeftArrowButtonTexture.height * backgroundScale * arrowScale) / 2, rightLeftArrowButtonTexture.width * backgroundScale * arrowScale, rightLeftArrowButtonTexture.height * backgroundScale * arrowScale);
        GUI.DrawTexture(rightArrowButtonRect, rightLeftArrowButtonTexture, ScaleMode.ScaleToFit, true, 0f);

        // Recomputed here so the description column can reach this rect's right edge.
        homeButtonRect = new Rect(screenWidth - navigationButtonWidth * backgroundScale * 0.2f - 35, 40, navigationButtonWidth * backgroundScale * 0.2f, navigationButtonHeight * backgroundScale * 0.2f);
        /* WOODY'S COINS */
        float currencyIconsScale = backgroundScale * 0.2f;
        // Coin balance in the top-left corner: glow texture at the corner, coin icon at (15, 15),
        // amount to its right, all at 0.2 of backgroundScale.
        Rect currencyContainerRect = new Rect(0, 0, woodyCoinGlowTexture.width * currencyIconsScale, woodyCoinGlowTexture.height * currencyIconsScale);
        GUI.DrawTexture(currencyContainerRect, woodyCoinGlowTexture, ScaleMode.ScaleToFit, true, 0f);
        Rect currencyImageContainer = new Rect(15, 15, woodyCoinTexture.width * currencyIconsScale, woodyCoinTexture.height * currencyIconsScale);
        GUI.DrawTexture(currencyImageContainer, woodyCoinTexture, ScaleMode.ScaleToFit, true, 0f);

        textStyle.fontSize = (int)Math.Floor(30 * backgroundScale);
        textStyle.alignment = TextAnchor.MiddleLeft;
        textStyle.normal.textColor = Color.black;
        Rect coinsTextRect = new Rect(currencyImageContainer.xMax + currencyImageContainer.width * 0.4f, currencyImageContainer.y - 2 * backgroundScale, screenWidth - currencyImageContainer.xMax, currencyImageContainer.height);
        GUI.Label(coinsTextRect, playerCoins.ToString(), textStyle);
            
        textStyle.normal.textColor = yellowColor;
        coinsTextRect = new Rect(currencyImageContainer.xMax + currencyImageContainer.width * 0.4f, currencyImageContainer.y - 2 * backgroundScale - 3, screenWidth - currencyImageContainer.xMax, currencyImageContainer.height);
        GUI.Label(coinsTextRect, playerCoins.ToString(), textStyle);

        /* BUY COINS */
        float buyCoinsButtonScale = backgroundScale * 0.4f;
        // Buy-coins button is drawn below the coin icon, raised by a tenth of its height; after
        // drawing, its hit rect moves to y 0 and doubles in height, so the touch area reaches the
        // top of the screen.
        buyCoinsButtonRect = new Rect(0, currencyImageContainer.yMax - buyCoinsButtonTexture.height * buyCoinsButtonScale * itemGlowAngleVelocity, buyCoinsButtonTexture.width * buyCoinsButtonScale, buyCoinsButtonTexture.height * buyCoinsButtonScale);
        GUI.DrawTexture(buyCoinsButtonRect, buyCoinsButtonTexture, ScaleMode.ScaleToFit, true, 0f);
        buyCoinsButtonRect.y = 0;
        buyCoinsButtonRect.height *= 2;

        /* BUY ITEM */
        float buyItemButtonScale = backgroundScale * 0.2f;
        
        // Description column starts 100 pixels right of the right arrow and ends at
        // homeButtonRect.xMax; the buy button takes 80% of that width.
        float itemDescriptionX = rightArrowButtonRect.xMax + 100;
        float itemDescriptionWidth = homeButtonRect.xMax - itemDescriptionX;
        
        float buyItemButtonWidth = itemDescriptionWidth * 0.8f;
        float buyItemButtonHeight = buyItemButtonWidth / ((float)buyItemButtonTexture.width / (float)buyItemButtonTexture.height);

        // Box top lines up with the card top and its height is 70% of the card; the last argument
        // passes the box's own aspect ratio.
        Rect itemDescriptionBoxRect = new Rect(itemDescriptionX, itemRect.yMax - itemRect.height, itemDescriptionWidth, itemRect.height * 0.7f);
        GUI.DrawTexture(itemDescriptionBoxRect, itemDescriptionBoxTexture, ScaleMode.StretchToFill, true, itemDescriptionBoxRect.width / itemDescriptionBoxRect.height);

        textStyle.fontSize = (int)Math.Floor(40 * backgroundScale);
        textStyle.alignment = TextAnchor.UpperLeft;
        textStyle.normal.textColor = yellowColor;
        textStyle.wordWrap = true;
        Vector2 itemNameSize = textStyle.CalcSize(new GUIContent(GameStoreManager.GetPowerUpData(currentItem).Title));
        Rect itemNameLabelRect = new Rect(itemDescriptionBoxRect.x + 20, itemDescriptionBoxRect.y, itemDescriptionBoxRect.width - 40, itemNameSize.y);
        GUI.Label(itemNameLabelRect, GameStoreManager.GetPowerUpData(currentItem).Title, textStyle);

        // Title width over label width, floored, estimates extra wrapped lines; a 500-wide title
        // in a 300-wide label gives 1, pushing the description down one line height plus 10
        // pixels.
        Rect itemDescriptionLabelRect = new Rect(itemDescriptionBoxRect.x + 20, itemNameLabelRect.yMax + (float)Math.Floor(itemNameSize.x / itemNameLabelRect.width) * itemNameSize.y + 10, itemDescriptionBoxRect.width - 40, itemDescriptionBoxRect.height - itemNameLabelRect.height);
        textStyle.fontSize = (int)Math.Floor(25 * backgroundScale);
        textStyle.alignment = TextAnchor.UpperLeft;
        textStyle.normal.textColor = grayColor;
        textStyle.wordWrap = true;
        GUI.Label(itemDescriptionLabelRect, GameStoreManager.GetPowerUpData(currentItem).Description, textStyle);
        
        buyItemButtonRect = new Rect(itemDescriptionX + (itemDescriptionWidth - buyItemButtonWidth) / 2, itemDescriptionBoxRect.yMax + 20, buyItemButtonWidth, buyItemButtonHeight);
        GUI.DrawTexture(buyItemButtonRect, buyItemButtonTexture, ScaleMode.ScaleToFit, true, 0f);

        // Coin icon inside the buy button, a tenth of the button width from its left edge and
        // centred vertically.
        Rect buyItemImageContainer = new Rect(buyItemButtonRect.x + buyItemButtonRect.width * itemGlowAngleVelocity, buyItemButtonRect.y + (buyItemButtonRect.height - woodyCoinTexture.width * buyItemButtonScale) / 2, woodyCoinTexture.width * buyItemButtonScale, woodyCoinTexture.height * buyItemButtonScale);
        GUI.DrawTexture(buyItemImageContainer, woodyCoinTexture, ScaleMode.ScaleToFit, true, 0f);

        textStyle.fontSize = (int)Math.Floor(40 * backgroundScale);
        textStyle.alignment = TextAnchor.MiddleLeft;
        textStyle.normal.textColor = Color.black;        
        Rect priceTextRect = new Rect(buyItemImageContainer.xMax + 20, buyItemImageContainer.y, screenWidth - buyItemImageContainer.xMax, buyItemImageContainer.height);
        // Price comes from Levels[nextLevelIndex], the same entry BuyPowerUp charges; for a maxed
        // item the index is clamped to the last level, so that last price still shows.
        GUI.Label(priceTextRect, GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Price.ToString(), textStyle);
        
        textStyle.normal.textColor = Color.white;
        priceTextRect = new Rect(buyItemImageContainer.xMax + 20, buyItemImageContainer.y - 3, screenWidth - buyItemImageContainer.xMax, buyItemImageContainer.height);
        GUI.Label(priceTextRect, GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Price.ToString(), textStyle);
    }
    
    /// <summary>
    /// Draws only the packs that can be in view inside the scroll view and records each drawn
    /// pack's buy rect in content coordinates.
    /// </summary>
    private void DrawPacks()
    {
        float starCoinPackX = 0;
        float coinPackBckX = CoinPackBackgroundWidth(backgroundScale);
        float coinPackBckY = CoinPackBackgroundHeight(backgroundScale);

        int firstVisibleCoinPackIndex = 0;
        int coinPackLength = packs.Length;

        int visiblePacksLength = coinPackLength;

        float coinPackWidth = CoinPackWidth(backgroundScale);
        float coinPackY = (coinsPacksScrollViewer.BoundingBox.height - coinPackBckY) / 2;

        // Viewer 900 wide, stride 220, offset 230: visible count ceil(4.09) = 5, first index
        // floor(1.05) = 1, start x 220, and the loop draws packs 1 to 6 because i stops at first +
        // 5 and below 7.
        visiblePacksLength = (int) Math.Ceiling((double) (coinsPacksScrollViewer.BoundingBox.width / coinPackWidth));
        firstVisibleCoinPackIndex = (int) Math.Floor((double) (coinsPacksScrollViewer.ContentsOffset.x / coinPackWidth));
        starCoinPackX = coinPackWidth * firstVisibleCoinPackIndex;

        // A negative offset gives a negative first index, and nothing is drawn for that call.
        if (firstVisibleCoinPackIndex < 0)
            return;

        for (int i = firstVisibleCoinPackIndex; i <= firstVisibleCoinPackIndex + visiblePacksLength && i < coinPackLength; i++)
        {
            // Background is 0.6 of its texture width times scale and 60% of the viewer height,
            // centred vertically in the viewer.
            Rect coinPackBck = new Rect(starCoinPackX, coinPackY, coinPackBckX, coinPackBckY);
            GUI.DrawTexture(coinPackBck, coinPackItemBackgroundTexture, ScaleMode.StretchToFill, true, 0);

            float buyButtonPercentage04 = 0.8f;
            // Pack image is 80% of the background, centred, then raised by 7% of its own height.
            Rect coinPackImage = new Rect(coinPackBck.x + (coinPackBck.width - (coinPackBck.width * buyButtonPercentage04)) / 2, coinPackBck.y + (coinPackBck.height - (coinPackBck.height * buyButtonPercentage04)) / 2 - (coinPackBck.height * buyButtonPercentage04) * 0.07f, coinPackBck.width * buyButtonPercentage04, coinPackBck.height * buyButtonPercentage04);
            GUI.DrawTexture(coinPackImage, packs[i].Image, ScaleMode.ScaleToFit, true, 0);

            float buyButtonWidth = coinPackBck.width * 0.8f;
            float buyButtonHeight = buyButtonWidth /((float)buyItemButtonTexture.width / (float)buyItemButtonTexture.height);
            // Buy button is 80% of the background width with its texture's aspect ratio, centred
            // horizontally and hanging half its height below the background's bottom edge.
            Rect buyButtonRect = new Rect(coinPackBck.x + (coinPackBck.width - (coinPackBck.width * 0.8f)) / 2, coinPackBck.yMax - buyButtonHeight * 0.5f, buyButtonWidth, buyButtonHeight);
            GUI.DrawTexture(buyButtonRect, buyItemButtonTexture, ScaleMode.ScaleToFit, true, 0);

            // Assigning through the array index updates the struct element itself; a struct copied
            // into a local would not carry the change back.
            packs[i].BuyButtonRect = buyButtonRect;

            textStyle.alignment = TextAnchor.MiddleLeft;
            textStyle.normal.textColor = Color.black;

            textStyle.fontSize = (int)Math.Floor(25 * backgroundScale);
            // Coin icon and pack name form one row centred above the background, icon at 0.18 of
            // scale, with the name centred vertically against the icon.
            Vector2 coinsIconSize = new Vector2(woodyCoinTexture.width * backgroundScale * 0.18F, woodyCoinTexture.height * backgroundScale * 0.18F);
            Vector2 coinsTextSize = textStyle.CalcSize(new GUIContent(packs[i].Coins));
            Vector2 coinsSize = new Vector2(coinsIconSize.x + coinsTextSize.x, coinsIconSize.y);
            Rect coinsIconRect = new Rect(coinPackBck.x + (coinPackBck.width - coinsSize.x) / 2, coinPackBck.y - coinsIconSize.y, coinsIconSize.x, coinsIconSize.y);
            Rect coinsTextRect = new Rect(coinsIconRect.xMax, coinPackBck.y - coinsSize.y + (coinsIconSize.y - coinsTextSize.y) / 2, coinsTextSize.x, coinsTextSize.y);

            GUI.DrawTexture(coinsIconRect,
                            woodyCoinTexture,
                            ScaleMode.ScaleToFit, true, 0);

            textStyle.normal.textColor = Color.black;

            GUI.Label(coinsTextRect,
                packs[i].Coins,
                textStyle);

            coinsTextRect = new Rect(coinsIconRect.xMax, coinPackBck.y - coinsSize.y + (coinsIconSize.y - coinsTextSize.y) / 2 - 3, coinsTextSize.x, coinsTextSize.y);
            textStyle.normal.textColor = Color.white;

            GUI.Label(coinsTextRect,
                packs[i].Coins,
                textStyle);

            // Price uses the same 25-scale font and is centred in the buy button, black first and
            // then white 3 pixels higher.
            Vector2 priceSize = textStyle.CalcSize(new GUIContent(packs[i].Price));
            Rect priceRect = new Rect(buyButtonRect.x + (buyButtonRect.width - priceSize.x) / 2, buyButtonRect.y + (buyButtonRect.height - priceSize.y) / 2, priceSize.x, priceSize.y);
            textStyle.normal.textColor = Color.black;

            GUI.Label(priceRect,
                packs[i].Price,
                textStyle);

            priceRect = new Rect(buyButtonRect.x + (buyButtonRect.width - priceSize.x) / 2, buyButtonRect.y + (buyButtonRect.height - priceSize.y) / 2 - 3, priceSize.x, priceSize.y);
            textStyle.normal.textColor = Color.white;

            GUI.Label(priceRect,
                packs[i].Price,
                textStyle);

            // Advances by background width plus the 20-pixel margin.
            starCoinPackX += coinPackWidth;
        }
    }

    /// <summary>
    /// Gap between packs in pixels, the same at every scale.
    /// </summary>
    private float CoinPackMargin()
    {
        return 20;
    }

    private float CoinPackBackgroundWidth(float scale)
    {
        return coinPackItemBackgroundTexture.width * scale * 0.6f;
    }

    /// <summary>
    /// Taken from the viewer height rather than the texture, so a pack fills 60% of the viewer at
    /// any screen size.
    /// </summary>
    private float CoinPackBackgroundHeight(float scale)
    {
        return coinsPacksScrollViewer.BoundingBox.height * 0.6f;
    }

    /// <summary>
    /// Horizontal stride of one pack; drawing, hit testing and the content size all use it, so they
    /// stay aligned.
    /// </summary>
    private float CoinPackWidth(float scale)
    {
        return CoinPackBackgroundWidth(scale) + CoinPackMargin();
    }

    /// <summary>
    /// Handles the back key, reads one touch and acts on the hit rects from the last OnGUI, then
    /// keeps the scroll viewer's content size current and applies the item wrap.
    /// </summary>
    void Update()
    {
        // No input once the exit has begun or while a notification covers the screen.
        if (homeButtonPressed || NotificationsManager.IsShown)
            return;

        // Back key steps from the coin packs to the power-ups, otherwise starts the exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CoinsPacksScreenEnabled)
                CoinsPacksScreenEnabled = false;
            else
            {
                HomeButtonPressed();
                return;
            }
        }

        // For an int-based enum GetHashCode returns the underlying value, so this is the item's
        // number.
        int currentItemIndex = currentItem.GetHashCode();
        bool touchUp = false;
        bool buttonPressed = false;
        // Snapshot taken before input is handled, so a purchase started by this frame's tap does
        // not stop this frame's arrow scrolling.
        bool isRequestingProductResult = (!gameStoreManager.ProductsAreLoaded || isPurchasingProduct);
        
        Vector3 touchPosition = Vector3.zero;
        
        Touch[] touches = Input.touches;
        // Only exactly one touch counts; several touches, or mouse input, leave touchUp false.
        if (touches.Length == 1)
        {
            touchPosition = touches[0].position;

            switch (touches[0].phase)
            {
                case TouchPhase.Began: // equivalent to mouse click's down phase
                    touchUp = true;
                    break;
                    
                default:
                    break;
            }
        }

        if (touchUp)
        {
            // Touch positions have their origin at the bottom left and GUI rects at the top left,
            // so y is flipped.
            Vector2 position = new Vector2(touchPosition.x, Screen.height - touchPosition.y);

            if (!CoinsPacksScreenEnabled)
            {
                // Arrows move the index by one; the wrap below keeps it in range.
                if (leftArrowButtonRect.Contains(position))
                {
                    currentItemIndex--;
                    buttonPressed = true;
                    MasterAudio.FireCustomEvent("OnButtonPressed");
                }
                else if (rightArrowButtonRect.Contains(position))
                {
                    currentItemIndex++;
                    buttonPressed = true;
                    MasterAudio.FireCustomEvent("OnButtonPressed");
                }
                else if (buyCoinsButtonRect.Contains(position))
                {
                    // Opens the coin-pack page and requests products; OnRequestProductsCompleted
                    // reports a failure.
                    CoinsPacksScreenEnabled = true;
                    gameStoreManager.RequestProducts(OnRequestProductsCompleted);
                    MasterAudio.FireCustomEvent("OnButtonPressed");
                }
                else if (buyItemButtonRect.Contains(position))
                {
                    BuyPowerUp();
                    MasterAudio.FireCustomEvent("OnButtonPressed");
                }
            }
            else if (!isRequestingProductResult)
            {
                VerifyPressedProduct(position);
            }
        }
        
        // A lone touch held on an arrow scrolls 20 pixels per frame, because the touch position is
        // kept for every phase, not only the first.
        if (CoinsPacksScreenEnabled && !isRequestingProductResult)
        {
            Vector2 position = new Vector2(touchPosition.x, Screen.height - touchPosition.y);

            if (leftArrowButtonRect.Contains(position))
            {
                Vector2 offset = coinsPacksScrollViewer.ContentsOffset;
                coinsPacksScrollViewer.ContentsOffset = new Vector2(offset.x - 20, offset.y);

                if (touchUp)
                    MasterAudio.FireCustomEvent("OnButtonPressed");
            }
            else if (rightArrowButtonRect.Contains(position))
            {
                Vector2 offset = coinsPacksScrollViewer.ContentsOffset;
                coinsPacksScrollViewer.ContentsOffset = new Vector2(offset.x + 20, offset.y);

                if (touchUp)
                    MasterAudio.FireCustomEvent("OnButtonPressed");
            }
        }

        // Content width is seven strides less one trailing margin; a 220 stride gives 7 * 220 - 20
        // = 1520.
        coinsPacksScrollViewer.ContentsSize = new Rect(0, 0, CoinPackWidth(backgroundScale) * packs.Length - CoinPackMargin(), coinsPacksScrollViewer.BoundingBox.height);

        // Viewer input is paused while loading.
        if (!isRequestingProductResult)
        {
            coinsPacksScrollViewer.Update();
        }

        // Wrapping items around
        if (currentItemIndex < 1)
        {
            currentItemIndex = GameStoreManager.StoreItems.Length;
        }
        else if (currentItemIndex > GameStoreManager.StoreItems.Length)
        {
            currentItemIndex = 1;
        }

        // Parsing the number as a string maps it back to the enum member; if StoreItems.Length is
        // 6, 0 wraps to 6 and 7 wraps to 1.
        currentItem = (GameStoreManager.StoreItemType)Enum.Parse(typeof(GameStoreManager.StoreItemType), currentItemIndex.ToString());

        // Level and price data are refreshed here only after an arrow tap; BuyPowerUp refreshes on
        // its own.
        if (buttonPressed)
        {
            UpdateCurrentItemData();
        }
    }

    /// <summary>
    /// Converts a tap to content coordinates and buys the first visible pack whose recorded buy
    /// rect contains it.
    /// </summary>
    private void VerifyPressedProduct(Vector2 position)
    {
        int firstVisibleCoinPackIndex = 0;
        int coinPackLength = packs.Length;

        int visiblePacksLength = coinPackLength;

        float coinPackWidth = CoinPackWidth(backgroundScale);

        // Mapping plus ContentsOffset yields the same coordinate space DrawPacks used for
        // BuyButtonRect.
        Vector2 mappedMousePosistion = coinsPacksScrollViewer.Map(position) + coinsPacksScrollViewer.ContentsOffset;

        // The visible window in content coordinates; a buy rect must overlap it, so a button
        // scrolled out of view cannot be hit.
        Rect boundingBox = new Rect(coinsPacksScrollViewer.ContentsOffset.x, coinsPacksScrollViewer.ContentsOffset.y, coinsPacksScrollViewer.BoundingBox.width, coinsPacksScrollViewer.BoundingBox.height);

        // Same visible range as DrawPacks, so only packs it could have drawn are tested.
        visiblePacksLength = (int)Math.Ceiling((double)(coinsPacksScrollViewer.BoundingBox.width / coinPackWidth));
        firstVisibleCoinPackIndex = (int)Math.Floor((double)(coinsPacksScrollViewer.ContentsOffset.x / coinPackWidth));

        if (firstVisibleCoinPackIndex < 0)
            return;

        for (int i = firstVisibleCoinPackIndex; i <= firstVisibleCoinPackIndex + visiblePacksLength && i < coinPackLength; i++)
        {
            if (boundingBox.Overlaps(packs[i].BuyButtonRect) && packs[i].BuyButtonRect.Contains(mappedMousePosistion))
            {
                PurchaseItem(packs[i].Id);
                MasterAudio.FireCustomEvent("OnButtonPressed");
                // Stops at the first match, so one tap starts at most one purchase.
                break;
            }
        }
    }

    /// <summary>
    /// Marks a purchase as pending, sends a TryPurchase design event and calls BuyProduct with the
    /// stored FortumoEnabled setting; the callback settles the result.
    /// </summary>
    private void PurchaseItem(string productId)
    {
        isPurchasingProduct = true;

        ProductType productType = GameStoreManager.GetProductTypeById(productId);
        ProductData productData = GameStoreManager.GetProductData(productType);

        GA.API.Design.NewEvent("TryPurchase:" + productType);

        // Shared with the callback: after its first run, later calls that report failure are
        // ignored, while later successes still credit coins.
        bool executedOnce = false;

        gameStoreManager.BuyProduct(productId, GameStorageManager.Instance.Settings.FortumoEnabled, (bool result, string error) =>
        {
            if (executedOnce && !result)
            {
                return;
            }

            // Any accepted callback ends the pending state and returns to the power-up page.
            isPurchasingProduct = false;
            CoinsPacksScreenEnabled = false;

            if (result)
            {
                GA.API.Design.NewEvent("ConfirmPurchase:" + productType);
                // The business event is sent in USD with the product's Amount.
                GA.API.Business.NewEvent("Purchase:" + productType, "USD", productData.Amount);

                GameStorageManager storageManager = GameStorageManager.Instance;
                Player player = storageManager.Player;

                // Coins are added to the stored Player, which is then assigned back to storage,
                // and the on-screen cache takes the new total.
                player.Coins += productData.Coins;
                playerCoins = player.Coins;

                storageManager.Player = player;

                MasterAudio.FireCustomEvent("OnPurchaseSuccessful");
            }
            else
            {
                GA.API.Design.NewEvent("PurchaseFailed:" + productType);
                // On failure ConsumeProduct is called for the same id, and a message box is shown
                // only if none is already up.
                gameStoreManager.ConsumeProduct(productId);

                if (!NotificationsManager.IsShown)
                    NotificationsManager.Instance.MessageBox(I18NManager.languageManager.GetTextValue("MessageBox.ProductNotPurchased"), null);

                MasterAudio.FireCustomEvent("OnPurchaseUnsuccessful");
            }

            executedOnce = true;
        });
    }

    /// <summary>
    /// Spends cached coins on the next level of the current item, or opens the coin-pack page when
    /// the balance is too low.
    /// </summary>
    private void BuyPowerUp()
    {
        if (!canBuyMorePowerUps)
            return;

        // The local copy only feeds the comparison; the field is what gets reduced and saved.
        int playerCoins = this.playerCoins;

        // With 300 coins and a price of 250, the balance becomes 50 and is saved to the Player.
        if (playerCoins >= GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Price)
        {
            this.playerCoins -= GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Price;

            Player player = GameStorageManager.Instance.Player;
            player.Coins = this.playerCoins;
            GameStorageManager.Instance.Player = player;

            GA.API.Design.NewEvent("BuyItem:" + currentItem);

            switch (currentItem)
            {
                // Power-ups keep one record per type: the first purchase adds it, and later ones
                // overwrite LevelIndex with the bought level's Level value.
                case GameStoreManager.StoreItemType.MagnetPowerUp:
                case GameStoreManager.StoreItemType.DoubleCoinsPowerUp:
                case GameStoreManager.StoreItemType.TimeFreezePowerUp:

                    StoreItem storeItem = GameStorageManager.Instance.StoreItems.Where(p => p.Type == currentItem.GetHashCode()).FirstOrDefault();

                    if (storeItem == null)
                    {
                        storeItem = new StoreItem()
                        {
                            Type = currentItem.GetHashCode(),
                            LevelIndex = GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Level
                        };

                        GameStorageManager.Instance.AddStoreItem(storeItem);
                    }
                    else
                    {
                        storeItem.LevelIndex = GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Level;

                        GameStorageManager.Instance.UpdatePowerUp(storeItem);
                    }

                    // Levels 2 and 3 each fire a tracker event; other values fire none.
                    if (storeItem.LevelIndex == 2)
                    {
                        EventTracker.Instance.SetEvent("UpgradePowerupToLv2", 1);
                    }
                    else if (storeItem.LevelIndex == 3)
                    {
                        EventTracker.Instance.SetEvent("UpgradePowerupToLv3", 1);
                    }

                    break;

                // Consumables add a new record for each purchase with LevelIndex 0, so the owned
                // count is the number of records.
                case GameStoreManager.StoreItemType.SecondChanceConsumable:
                case GameStoreManager.StoreItemType.HeadStartConsumable:
                case GameStoreManager.StoreItemType.PointsMultiplierConsumable:

                    StoreItem consumable = new StoreItem()
                    {
                        Type = currentItem.GetHashCode(),
                        LevelIndex = 0
                    };

                    GameStorageManager.Instance.AddStoreItem(consumable);

                    break;
            }

            // Refreshes the next level, label and max state before the next draw.
            UpdateCurrentItemData();
            UpdatePlayerData();

            MasterAudio.FireCustomEvent("OnPurchaseSuccessful");
        }
        else
        {
            // Too few coins sends the player to the coin-pack page, as the buy-coins button does.
            CoinsPacksScreenEnabled = true;
            gameStoreManager.RequestProducts(OnRequestProductsCompleted);
        }
    }

    /// <summary>
    /// Runs when the product request finishes; if products are still not loaded a message box
    /// explains, and closing it returns to the power-up page.
    /// </summary>
    private void OnRequestProductsCompleted()
    {
        if (!gameStoreManager.ProductsAreLoaded && !NotificationsManager.IsShown)
            NotificationsManager.Instance.MessageBox(I18NManager.languageManager.GetTextValue("MessageBox.ProductsNotLoaded"), () => CoinsPacksScreenEnabled = false);
    }

    /// <summary>
    /// Re-assigning the current value reruns the setter, so the buttons shrink when a notification
    /// appears and the right one returns when it closes.
    /// </summary>
    private void OnNotificationManagerShownChanged()
    {
        CoinsPacksScreenEnabled = CoinsPacksScreenEnabled;
    }

    /// <summary>
    /// A null callback is ignored and keeps any earlier one.
    /// </summary>
    public void RegisterCloseCallback(Action<GameObject> callback)
    {
        if (callback != null)
            _onCloseCallback = callback;
    }

    /// <summary>
    /// Recomputes nextLevelIndex, the level label and canBuyMorePowerUps from the stored items of
    /// the current type.
    /// </summary>
    private void UpdateCurrentItemData()
    {
        canBuyMorePowerUps = true;

        // The query is deferred, so each Count below enumerates StoreItems again.
        var selectedStoreItems = GameStorageManager.Instance.StoreItems.Select(p => p).Where(p => p.Type == currentItem.GetHashCode());

        switch(currentItem)
        {
            case GameStoreManager.StoreItemType.MagnetPowerUp:
            case GameStoreManager.StoreItemType.DoubleCoinsPowerUp:
            case GameStoreManager.StoreItemType.TimeFreezePowerUp:
                
                StoreItem storeItem = selectedStoreItems.FirstOrDefault();

                if (storeItem == null)
                {
                    nextLevelIndex = 0;
                    canBuyMorePowerUps = true;
                }
                else
                {
                    // The stored LevelIndex is used directly as the next array index; with three
                    // levels a stored 2 gives index 2 with buying open, while a stored 3 clamps to
                    // 2 and closes buying.
                    nextLevelIndex = Math.Min(storeItem.LevelIndex, GameStoreManager.GetPowerUpData(currentItem).Levels.Length - 1);
                    canBuyMorePowerUps = storeItem.LevelIndex != GameStoreManager.GetPowerUpData(currentItem).Levels.Length;
                }

                powerUpLevelIndexContent.text = "L" + GameStoreManager.GetPowerUpData(currentItem).Levels[nextLevelIndex].Level;
                
                break;

            case GameStoreManager.StoreItemType.SecondChanceConsumable:
            case GameStoreManager.StoreItemType.HeadStartConsumable:
            case GameStoreManager.StoreItemType.PointsMultiplierConsumable:

                // With three levels and one record owned, the index is 1 and the label X1; at
                // three owned the index clamps to 2 and buying closes.
                nextLevelIndex = Math.Min(selectedStoreItems.Count(), GameStoreManager.GetPowerUpData(currentItem).Levels.Length - 1);
                powerUpLevelIndexContent.text = "X" + selectedStoreItems.Count();
                canBuyMorePowerUps = selectedStoreItems.Count() != GameStoreManager.GetPowerUpData(currentItem).Levels.Length;

                break;

            default:
                break;
        }
    }

    private void UpdatePlayerData()
    {
        Player player = GameStorageManager.Instance.Player;
    }

    /// <summary>
    /// On resume with a purchase still pending, starts a timeout check.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus && isPurchasingProduct)
        {
            StartCoroutine(checkPurchase());
        }
    }

    /// <summary>
    /// Steps through checkPurchaseRoutines and passes each yielded value on to Unity.
    /// </summary>
    IEnumerator checkPurchase()
    {
        IEnumerator routines = checkPurchaseRoutines();

        while (routines.MoveNext())
        {
            yield return routines.Current;
        }
    }

    IEnumerator checkPurchaseRoutines()
    {
        // Waits 5 seconds if FortumoManager reports a payment in progress, else 20; WaitForSeconds
        // follows scaled game time.
        yield return new WaitForSeconds(FortumoManager.Instance.MakingPayment ? 5f : 20f);

        // If nothing has settled the purchase by then, it is treated as failed: pending cleared,
        // back to the power-ups, any payment stopped, a message shown and the failure sound
        // played.
        if(isPurchasingProduct)
        {
            isPurchasingProduct = false;
            CoinsPacksScreenEnabled = false;

            if (FortumoManager.Instance.MakingPayment)
            {
                FortumoManager.Instance.StopPayment();
            }

            if (!NotificationsManager.IsShown)
                NotificationsManager.Instance.MessageBox(I18NManager.languageManager.GetTextValue("MessageBox.ProductNotPurchased"), null);

            MasterAudio.FireCustomEvent("OnPurchaseUnsuccessful");
        }

        yield return null;
    }
}
