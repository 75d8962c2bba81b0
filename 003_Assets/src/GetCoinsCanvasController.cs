/*
 * Shows the stored coin balance and shows or hides itself in response to game-flow messages. The
 * count is read again from storage on Start and on every show, so a change made while it is hidden
 * appears the next time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoinsCanvasController : CanvasController
{
    private const string DEBUG_TAG = "GetCoinsCanvasController => ";

    public Text CoinsText;

    protected override void ShowScreen()
    {
        this.UpdateCoins();

        base.ShowScreen();
    }

    public void OnGetCoinsHide()
    {
        this.HideScreen();
    }

    public void OnGetCoinsShow()
    {
        this.ShowScreen();
    }

    void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        this.UpdateCoins();
    }

    private void UpdateCoins()
    {
        var storage = Assets.Storage.GameStorageManager.Instance;

        this.CoinsText.text = storage.Player.Coins.ToString();
    }

    void OnGetCoinsButtonClicked()
    {
        this.HideScreen();
    }

    void OnStartGame()
    {
        this.HideScreen();
    }

    void OnApplicationStartUp()
    {
        this.ShowScreen();
    }

    void OnResumeGame()
    {
        this.HideScreen();
    }

    void OnHomeScreenShow()
    {
        this.ShowScreen();
    }
}
