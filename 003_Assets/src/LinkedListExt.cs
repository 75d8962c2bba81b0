/*
 * Linear search that returns an item's zero-based position in a linked list by Equals, or -1 if it
 * is absent.
 */
using System.Collections.Generic;

public static class LinkedListExt
{
	public static int IndexOf<T>(this LinkedList<T> list, T item)
	{
		int i = 0;
		LinkedListNode<T> currentNode = list.First;
		while (currentNode != null) {
			if (item.Equals(currentNode.Value))
				return i;
			currentNode = currentNode.Next;
			i++;
		}
		return -1;
	}
}
