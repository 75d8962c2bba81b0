/*
 * Counts how many islands and sand banks the player clears in one jump, using the ray cast under
 * the player each frame, and reports the counts as tracker events. HitPlayerDown starts a jump
 * over each island-tagged object it sees, or chains on to a new one. It ends the jump on a touch
 * or once the player lands past the island. The collision callbacks only set the touch flag and
 * record where the touch happened.
 */
using UnityEngine;

public class JumpOverIslandTracker : ObjectTracker
{

	private bool isJumpOverIsland = false;
	private GameObject lastIsland;
	private bool touchedIsland = false;
	/// <summary>
	/// Far below any real position, so the distance gate in HitPlayerDown passes before the first
	/// touch; for example, x = 0 gives 0 - (-1000) = 1000 &gt; 1.5.
	/// </summary>
	private float lastTouchedIslandPosition = -1000;
	private int totalOfIslandsInASingleJump = 0;
	private int totalOfSandBanksInASingleJump = 0;

	private const float MIN_DISTANCE_AFTER_HIT_ISLAND = 1.5f;
	private const float MAX_DISTANCE_AFTER_ISLAND = 3f;

	private PlayerController _playerController;
	
	public JumpOverIslandTracker(Transform player) : base(player) {
		_playerController = player.GetComponent<PlayerController>();
	}

	public override void Restart ()
	{
		lastIsland = null;
		isJumpOverIsland = false;
		touchedIsland = false;
		lastTouchedIslandPosition = -1000;
		totalOfIslandsInASingleJump = 0;
		totalOfSandBanksInASingleJump = 0;
	}
	
	public override void HitPlayerDown (RaycastHit2D hit2D)
	{
		GameObject hitObject = null;
		// After a touch, island hits are ignored until the player is more than 1.5 units further
		// along x.
		bool isTimeToFinishListenningTouchOnIsland = player.position.x - lastTouchedIslandPosition > MIN_DISTANCE_AFTER_HIT_ISLAND;

		if (hit2D.collider != null) {
			hitObject = hit2D.collider.gameObject;
		}
			
		if (hitObject != null && hitObject.CompareTag (Tags.Obstacle_Island) && isTimeToFinishListenningTouchOnIsland) {
			if (!isJumpOverIsland) {
				StartJumpOverIsland (hitObject);
			} else if (hitObject != lastIsland) {
				// Chaining: the island being passed is counted before the new one replaces it, so
				// a sand bank followed by an island ends with one of each.
				UpdateTotals ();
				StartJumpOverIsland (hitObject);
			}
		}

		if (isJumpOverIsland) {
			if (touchedIsland || (lastIsland != null && _playerController.lastLandedPosition > lastIsland.transform.position.x)) {
					FinishJumpOverIsland ();
			}
		}

	}
	
	void UpdateTotals() {
		if (lastIsland == null)
			return;
		
		// Any island whose object name contains "Short" counts as a sand bank.
		if( lastIsland.name.Contains("Short") ) {
			totalOfSandBanksInASingleJump++;
		} else {
			totalOfIslandsInASingleJump++;
		}
	}

	private void StartJumpOverIsland (GameObject hitObject)
	{
		isJumpOverIsland = true;
		touchedIsland = false;
		lastIsland = hitObject;
	}

	private void FinishJumpOverIsland() {
		// A touch throws the counts away without setting any event.
		if (!touchedIsland) {
			UpdateTotals();
			EventTracker.Instance.SetEvent ("JumpOverSandBanks", totalOfSandBanksInASingleJump);
			EventTracker.Instance.SetEvent ("JumpOverIsland", totalOfIslandsInASingleJump);

			if (totalOfIslandsInASingleJump > 0) { 
				EventTracker.Instance.ActivateEvent ("JumpOverIsland"); 
			}
		}
		lastIsland = null;
		isJumpOverIsland = false;
		touchedIsland = false;
		totalOfIslandsInASingleJump = 0;
		totalOfSandBanksInASingleJump = 0;
	}
	
	public override void OnPlayerCollidedWithIsland ()
	{
		touchedIsland = true;
		lastTouchedIslandPosition = player.position.x;
	}

	public override void OnBadTouchdown ()
	{
		touchedIsland = true;
		lastTouchedIslandPosition = player.position.x;
	}
}
