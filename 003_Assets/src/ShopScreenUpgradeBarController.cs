/*
 * Shows an item's upgrade level in the shop as three bars over a background. Reached levels are at
 * full alpha and the rest at half alpha. The whole bar fades out for consumable items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShopScreenUpgradeBarController : MonoBehaviour {

    public Image bar1;
    public Image bar2;
    public Image bar3;
    public Image background;

    public float alphaAnimTime;

    private List<Image> _bars;

    private void Awake()
    {
        // List order defines level order: bar1 lights first.
        _bars = new List<Image>();
        _bars.Add(bar1);
        _bars.Add(bar2);
        _bars.Add(bar3);
    }

    private void SetUpgradeBarLevel(int nextLevel)
    {
        // Clamped to 0–3; for example, nextLevel 2 lights bar1 and bar2 fully and leaves bar3 at
        // 0.5.
        var numBarLevels = Mathf.Clamp(nextLevel, 0, 3);

        float[] barAlphaAmounts = new float[] { 0.5f, 0.5f, 0.5f };

        for (var i = 0; i < numBarLevels; ++i)
        {
            barAlphaAmounts[i] = 1f;
        }

        for (var i = 0; i < 3; ++i)
        {
            var bar = _bars[i];
            bar.CrossFadeAlpha(barAlphaAmounts[i], alphaAnimTime, true);
        }
    }

    private void OnShopScreenItemChanged(bool isConsumable)
    {
        if (isConsumable)
        {
            HideUpgradeBar();
        }
        else
        {
            // Only the background is faded in here; the bars stay at their last alpha until
            // SetUpgradeBarLevel runs.
            background.CrossFadeAlpha(1f, alphaAnimTime, true);
        }
    }

    private void HideUpgradeBar()
    {
        background.CrossFadeAlpha(0f, alphaAnimTime, true);

        for (var i = 0; i < 3; ++i)
        {
            var bar = _bars[i];
            bar.CrossFadeAlpha(0f, alphaAnimTime, true);
        }
    }
}
