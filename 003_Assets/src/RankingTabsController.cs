/*
 * Switches the ranking tabs. Each Show method clears all four animator triggers and sets its own;
 * only if the tab actually changed does it record the new TabType and send OnRankingTabChanged
 * upward with it. OnApplicationStartUp shows the friends tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingTabsController : MonoBehaviour
{
	public enum TabType
	{
		None,
		Friends,
		Daily,
		Weekly,
		Global
	}

	public Animator animator;

	/// <summary>
	/// Starts as Friends, so the first ShowFriendsTab plays the animation but sends no change
	/// message.
	/// </summary>
	TabType currentTab = TabType.Friends;

	void OnApplicationStartUp()
	{
		ShowFriendsTab ();
	}

	public void ShowFriendsTab()
	{
		ResetAllAnimatorTriggers ();
		animator.SetTrigger ("ShowFriendsTab");
		if (currentTab != TabType.Friends) {
			currentTab = TabType.Friends;
			SendMessageUpwards ("OnRankingTabChanged", currentTab);
		}
	}
	
	public void ShowDailyTab()
	{
		ResetAllAnimatorTriggers ();
		animator.SetTrigger ("ShowDailyTab");
		if (currentTab != TabType.Daily) {
			currentTab = TabType.Daily;
			SendMessageUpwards ("OnRankingTabChanged", currentTab);
		}
	}

	public void ShowWeeklyTab()
	{
		ResetAllAnimatorTriggers ();
		animator.SetTrigger ("ShowWeeklyTab");
		if (currentTab != TabType.Weekly) {
			currentTab = TabType.Weekly;
			SendMessageUpwards ("OnRankingTabChanged", currentTab);
		}
	}

	public void ShowGlobalTab()
	{
		ResetAllAnimatorTriggers ();
		animator.SetTrigger ("ShowGlobalTab");
		if (currentTab != TabType.Global) {
			currentTab = TabType.Global;
			SendMessageUpwards ("OnRankingTabChanged", currentTab);
		}
	}

	void ResetAllAnimatorTriggers ()
	{
		animator.ResetTrigger ("ShowFriendsTab");
		animator.ResetTrigger ("ShowDailyTab");
		animator.ResetTrigger ("ShowWeeklyTab");
		animator.ResetTrigger ("ShowGlobalTab");
	}
}
