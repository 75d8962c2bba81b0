/*
 * Cycles through the children of itemContainer as a circular carousel with one item visible at a
 * time. Start builds a linked list from the children in hierarchy order, fades every item but the
 * first out and makes the first current. GoToNextItem and GoToPreviousItem fade the current item
 * out and its neighbour in, wrapping past either end. Every change records the node and its index
 * and broadcasts to the parent's hierarchy whether the new item is consumable.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CarouselController : MonoBehaviour
{
	public Transform itemContainer;

	public float moveAnimationTime;
	public float alphaAnimationTime;

	public LinkedListNode<StoreCarouselItemInfo> CurrentItem { get; private set; }
	public int CurrentIndex { get; private set; }

	private LinkedList<StoreCarouselItemInfo> _itemList;

	private Vector3 _prevItemPos;
	private Vector3 _nextItemPos;
	private Vector3 _currentItemPos;

	private List<LTDescr> _currentTweens = new List<LTDescr>();

	void Start()
	{
		// With no container or no children nothing is set up and CurrentItem stays null, so
		// navigation and GetCurrentItem need at least one child.
		if (itemContainer == null || itemContainer.childCount == 0) return;

		//Inicializa los elementos
		_itemList = new LinkedList<StoreCarouselItemInfo>();
		foreach (Transform item in itemContainer) {
			StoreCarouselItemInfo itemInfo = item.GetComponent<StoreCarouselItemInfo>();
			_itemList.AddLast(itemInfo);
		}

		SetUpItems();
	}

	void SetUpItems()
	{
		LinkedListNode<StoreCarouselItemInfo> center = _itemList.First;
		LinkedListNode<StoreCarouselItemInfo> last = center.List.Last;
		// Example with A, B, C: C fades out, A fades in, then the loop fades B and stops at C.
		// With one item, last and center are the same node, so it fades out then in and the loop
		// never runs.
		LinkedListNode<StoreCarouselItemInfo> current = center.Next ?? center.List.First;

		last.Value.FadeOut(alphaAnimationTime);
		center.Value.FadeIn(alphaAnimationTime);

		while (current != last) {
			current.Value.FadeOut(alphaAnimationTime);
			current = current.Next ?? current.List.First;
		}

		ItemChanged(center);
	}

	public void GoToNextItem()
	{
		LinkedListNode<StoreCarouselItemInfo> currentItem = CurrentItem;
		LinkedListNode<StoreCarouselItemInfo> previous = currentItem.Previous ?? currentItem.List.Last;
		LinkedListNode<StoreCarouselItemInfo> next = currentItem.Next ?? currentItem.List.First;
		
		currentItem.Value.FadeOut(alphaAnimationTime);
		next.Value.FadeIn(alphaAnimationTime);

		ItemChanged(next);
	}

	public void GoToPreviousItem()
	{
		LinkedListNode<StoreCarouselItemInfo> currentItem = CurrentItem;
		LinkedListNode<StoreCarouselItemInfo> previous = currentItem.Previous ?? currentItem.List.Last;
		LinkedListNode<StoreCarouselItemInfo> next = currentItem.Next ?? currentItem.List.First;

		currentItem.Value.FadeOut(alphaAnimationTime);
		previous.Value.FadeIn(alphaAnimationTime);
		
		ItemChanged(previous);
	}

	public StoreCarouselItemInfo GetCurrentItem()
	{
		return CurrentItem.Value;
	}

	void ItemChanged(LinkedListNode<StoreCarouselItemInfo> newItem)
	{
		CurrentItem = newItem;
		CurrentIndex = _itemList.IndexOf(CurrentItem.Value);
		transform.parent.BroadcastMessage("OnShopScreenItemChanged", GameStore.GameStoreManager.IsConsumable(CurrentItem.Value.type));
	}
}
