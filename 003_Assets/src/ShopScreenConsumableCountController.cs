/*
 * Fades the "you have", count and max labels in the shop depending on whether the shown item is
 * consumable. It sets the count text and shows or clears the "max" marker. All fades ignore the
 * time scale.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopScreenConsumableCountController : MonoBehaviour {

    public Text youHaveLabel;
    public Text itemCountLabel;
    public Text maxLabel;

    public float alphaAnimTime;

    private void OnShopScreenItemChanged(bool isConsumable)
    {
        // The max label is not faded in here; its visibility for consumables follows
        // SetConsumableMaxedOut.
        if (isConsumable)
        {
            youHaveLabel.CrossFadeAlpha(1f, alphaAnimTime, true);
            itemCountLabel.CrossFadeAlpha(1f, alphaAnimTime, true);
        }
        else
        {
            youHaveLabel.CrossFadeAlpha(0f, alphaAnimTime, true);
            itemCountLabel.CrossFadeAlpha(0f, alphaAnimTime, true);
            maxLabel.CrossFadeAlpha(0f, alphaAnimTime, true);
        }
    }

    private void SetConsumableCountLevel(int count)
    {
        itemCountLabel.text = count.ToString();
    }

    private void SetConsumableMaxedOut(bool isMaxed)
    {
        if (isMaxed)
        {
            maxLabel.CrossFadeAlpha(1f, alphaAnimTime, true);
            maxLabel.text = "max";
        }
        else
        {
            maxLabel.CrossFadeAlpha(0f, alphaAnimTime, true);
            // The text is cleared as well as faded, so the label stays empty even if alpha is
            // restored elsewhere.
            maxLabel.text = string.Empty;
        }
    }
}
