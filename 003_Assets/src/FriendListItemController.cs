/*
 * Ranking row for a friend, adding a photo and one action button whose look follows ItemAction.
 * Setting it stores the value and updates the button's interactivity, label and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendListItemController : BaseListItemController
{
	public enum ItemButtonActionType
	{
		None,
		ShareScore,
		Challenge,
		Challenged
	}

	public Image Photo;

	public Button ItemButtonButtonComponent;
	public Image ItemButtonImageComponent;
	public Text ItemButtonTextComponent;

	public Sprite ChallengeSprite;
	public Sprite ShareSprite;

	private ItemButtonActionType itemAction;

	public string FacebookId; 
	public bool IsLoadingPhoto;

	public ItemButtonActionType ItemAction {
		get {
			return itemAction;
		}
		set {
			itemAction = value;
			// Challenge and ShareScore leave the button clickable, while Challenged shows the
			// challenge icon but disables it. None matches no case, so the button keeps whatever
			// state it had.
			switch (itemAction) {
				case ItemButtonActionType.Challenge:
					ItemButtonButtonComponent.interactable = true;
					ItemButtonTextComponent.text = "challenge";
					ItemButtonImageComponent.sprite = ChallengeSprite;
					break;
				case ItemButtonActionType.Challenged:
					ItemButtonButtonComponent.interactable = false;
					ItemButtonTextComponent.text = "challenged";
					ItemButtonImageComponent.sprite = ChallengeSprite;
					break;
				case ItemButtonActionType.ShareScore:
					ItemButtonButtonComponent.interactable = true;
					ItemButtonTextComponent.text = "share";
					ItemButtonImageComponent.sprite = ShareSprite;
					break;
			}
		}
	}
}
