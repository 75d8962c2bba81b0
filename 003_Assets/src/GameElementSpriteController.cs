/*
 * Sets the sprite's sorting order from its local position, so lower x and higher y draw in front,
 * rechecking every half second after a random start delay of up to 0.5 seconds.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class GameElementSpriteController : MonoBehaviour
{
    public const int safeMaxPosX = 1000000;

    public Transform rootTransform;

    public int offset;

    private int targetSortingOrder;

    void Awake()
    {
        CheckSortingOrder();
        float delay = UnityEngine.Random.Range(0, 0.5f);

        InvokeRepeating("CheckSortingOrder", delay, 0.5f);
    }

    void CheckSortingOrder()
    {
        Transform tran = rootTransform == null ? transform : rootTransform;

        // For example, offset 0 and local position (2, 1) give 1000000 - floor(100 - 10) = 999910.
        targetSortingOrder = offset + safeMaxPosX - Mathf.FloorToInt(tran.localPosition.x * 50 - tran.localPosition.y * 10);

        if (renderer.sortingOrder != targetSortingOrder)
        {
            renderer.sortingOrder = targetSortingOrder;
        }
    }
}
