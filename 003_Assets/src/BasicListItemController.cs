/*
 * Ranking row that adds a league badge. Setting League stores the value and swaps the badge image
 * to the sprite assigned for that league, and a league click sends the stored league upward so an
 * ancestor can react to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasicListItemController : BaseListItemController
{
	public enum LeagueType
	{
		None,
		Sapphire,
		Platine,
		Gold,
		Silver,
		Bronze,
		Cooper,
		Iron,
		Woody,
		Wolfhound,
		Husky,
		Beagle,
		Pug,
	}

	LeagueType league;

	public Image LeagueImage;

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

	public LeagueType League {
		get {
			return league;
		}

		// Each named league maps to its own sprite field. None, or any value outside the enum,
		// falls to default and clears the badge, and a sprite field left unassigned also shows no
		// image.
		set {
			league = value;
			switch (league) {
				case LeagueType.Sapphire:
					LeagueImage.sprite = SapphireSprite;
					break;
				case LeagueType.Platine:
					LeagueImage.sprite = PlatineSprite;
					break;
				case LeagueType.Gold:
					LeagueImage.sprite = GoldSprite;
					break;
				case LeagueType.Silver:
					LeagueImage.sprite = SilverSprite;
					break;
				case LeagueType.Bronze:
					LeagueImage.sprite = BronzeSprite;
					break;
				case LeagueType.Cooper:
					LeagueImage.sprite = CooperSprite;
					break;
				case LeagueType.Iron:
					LeagueImage.sprite = IronSprite;
					break;
				case LeagueType.Woody:
					LeagueImage.sprite = WoodySprite;
					break;
				case LeagueType.Wolfhound:
					LeagueImage.sprite = WolfhoundSprite;
					break;
				case LeagueType.Husky:
					LeagueImage.sprite = HuskySprite;
					break;
				case LeagueType.Beagle:
					LeagueImage.sprite = BeagleSprite;
					break;
				case LeagueType.Pug:
					LeagueImage.sprite = PugSprite;
					break;
				default:
					LeagueImage.sprite = null;
					break;
			}
		}
	}

	private void onRankingLeagueButtonClicked()
	{
		// The value sent is the stored league, boxed as object by the message call.
		SendMessageUpwards("OnRankingLeagueButtonClicked", League);
	}
}
