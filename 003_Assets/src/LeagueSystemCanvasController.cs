/*
 * Screen that explains one league. OnShowLeagueSystemScreen stores the league from the message
 * argument and shows the screen, whose ShowScreen override fills the badge, group name and
 * description before the base class displays it. While it is visible and no notification is shown,
 * Escape sends the back message upward, and the back handler hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueSystemCanvasController : CanvasController
{
	public Image LeagueBadge;
	public Text LeagueName;
	public Text LeagueDescription;

	public Sprite SapphireSprite;
	public Sprite PlatineSprite;
	public Sprite GoldSprite;
	public Sprite SilverSprite;
	public Sprite BronzeSprite;
	public Sprite CooperSprite;
	public Sprite IronSprite;
	public Sprite WoodySprite;
	public Sprite WolfhoundSprite;
	public Sprite HuskySprite;
	public Sprite BeagleSprite;
	public Sprite PugSprite;

	/// <summary>
	/// Set only by OnShowLeagueSystemScreen; it starts as None, which blanks the badge and texts.
	/// </summary>
	BasicListItemController.LeagueType league;

	protected override void ShowScreen()
	{
		// The texts are filled only while the screen is hidden, so a call while it is already
		// shown keeps the current contents and only reaches the base ShowScreen.
		if (!IsVisible) {
			// Sapphire through Iron form the high league, described by a percentile band of top
			// scores; Woody through Pug form the stray league, described by a point range. Each
			// description begins with the enum name, so renaming a member changes the shown text.
			switch (league) {
				case BasicListItemController.LeagueType.Sapphire:
					LeagueBadge.sprite = SapphireSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 0,1% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Platine:
					LeagueBadge.sprite = PlatineSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 0,2% to 1% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Gold:
					LeagueBadge.sprite = GoldSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 2% to 4% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Silver:
					LeagueBadge.sprite = SilverSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 5% to 8% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Bronze:
					LeagueBadge.sprite = BronzeSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 9% to 18% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Cooper:
					LeagueBadge.sprite = CooperSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 19% to 28% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Iron:
					LeagueBadge.sprite = IronSprite;
					LeagueName.text = "High League";
					LeagueDescription.text = league.ToString() + ": The 29% to 39,9% players with higest scores of the game.";
					break;

				case BasicListItemController.LeagueType.Woody:
					LeagueBadge.sprite = WoodySprite;
					LeagueName.text = "Stray League";
					LeagueDescription.text = league.ToString() + ": From 5.001 to 20.000 points.";
					break;

				case BasicListItemController.LeagueType.Wolfhound:
					LeagueBadge.sprite = WolfhoundSprite;
					LeagueName.text = "Stray League";
					LeagueDescription.text = league.ToString() + ": From 2.001 to 5.000 points.";
					break;

				case BasicListItemController.LeagueType.Husky:
					LeagueBadge.sprite = HuskySprite;
					LeagueName.text = "Stray League";
					LeagueDescription.text = league.ToString() + ": From 1.001 to 2.000 points.";
					break;

				case BasicListItemController.LeagueType.Beagle:
					LeagueBadge.sprite = BeagleSprite;
					LeagueName.text = "Stray League";
					LeagueDescription.text = league.ToString() + ": From 501 to 1.000 points.";
					break;

				case BasicListItemController.LeagueType.Pug:
					LeagueBadge.sprite = PugSprite;
					LeagueName.text = "Stray League";
					LeagueDescription.text = league.ToString() + ": From 0 to 500 points.";
					break;
				// None, or a value outside the enum, clears the badge and both texts.
				default:
					LeagueBadge.sprite = null;
					LeagueName.text = string.Empty;
					LeagueDescription.text = string.Empty;
					break;
			}
		}

		base.ShowScreen();
	}

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	void Update()
	{
		if (IsVisible) {
			if (!NotificationsCanvasController.IsShown) {
				// SendMessageUpwards includes this object, so this component's own
				// OnLeagueSystemBackButtonClicked runs and hides the screen, along with any
				// matching handler on ancestors.
				if (Input.GetKeyDown(KeyCode.Escape)) {
					onLeagueSystemBackButtonClicked();
				}
			}
		}
	}

	void OnShowLeagueSystemScreen(object league)
	{
		// Unboxing to int accepts a boxed LeagueType or a plain int.
		this.league = (BasicListItemController.LeagueType)(int)league;
		ShowScreen();
	}

	void OnLeagueSystemBackButtonClicked()
	{
		HideScreen();
	}

	private void onLeagueSystemBackButtonClicked()
	{
		SendMessageUpwards("OnLeagueSystemBackButtonClicked");
	}
}
