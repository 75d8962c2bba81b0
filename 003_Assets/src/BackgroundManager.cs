/*
 * Scrolls a ring of ten pooled background props behind the player. Awake builds a pool for every
 * prefab in the spawnable folder, sets sorting orders, and lays the ring out left to right at
 * random gaps. Each LateUpdate, once a player exists, the manager follows the camera's x and
 * shifts every prop left by a share of the player's speed. It also recycles the oldest prop when
 * it is far past the left edge, placing it after the newest.
 */
using UnityEngine;

public class BackgroundManager : Singleton<BackgroundManager>
{

	//PATH FOR THE PREFABS OBJECTS
	private const string _prefabsPath = "Prefabs/Gameplay/Background/SunnyIsland/";
	private const string _spawnablePrefabsPath = "Prefabs/Gameplay/Background/SunnyIsland/Spawnable";

	//INSPECTOR REFERENCES
	public GameObject clouds;
	public GameObject water;
	public GameObject waves;
	public GameObject player;

	//POOLABLE PREFABS
	GameObject[] _spawnablePrefabs;
	
	//POOLABLE OBJECTS
	GameObject[] _spawnableQueue;
	GameObject _lastObjectQueued;
	Vector3 _lastPosition;
	int _spawnableQueueDesiredLength = 10;

	float _distanceMin = 2f;
	float _distanceMax = 7.5f;

	float _spawnableParalaxWeight = 0.2f;

	/// <summary>
	/// Index of the oldest prop in _spawnableQueue; props are recycled in ring order, so only this
	/// slot can hold the leftmost one.
	/// </summary>
	int currentIndex = -1;
	
	new public static BackgroundManager Instance
	{
		get { return Singleton<BackgroundManager>.mInstance as BackgroundManager; }
		set {Singleton<BackgroundManager>.mInstance = value;}
	}

	void Awake()
	{
		_spawnablePrefabs = Resources.LoadAll<GameObject>(_spawnablePrefabsPath);
		for (int i = 0; i < _spawnablePrefabs.Length; i++)
		{
			GameElementsPoolManager.Instance.CreatePool(_spawnablePrefabs[i], 5);
		}

		clouds.renderer.sortingLayerName = "Background";
		clouds.renderer.sortingOrder = 0;

		water.renderer.sortingLayerName = "Background";
		water.renderer.sortingOrder = 1;

		waves.renderer.sortingLayerName = "Background";
		waves.renderer.sortingOrder = 6;

		_spawnableQueue = new GameObject[_spawnableQueueDesiredLength];

		GameObject last = null;

		for (int i = 0; i < _spawnableQueueDesiredLength; i++)
		{

			// Each gap is random in [2, 7.5): for example, gaps of 3 and 5 put the first two props
			// at x 3 and 8.
			GameObject prefab = _spawnablePrefabs[UnityEngine.Random.Range(0, _spawnablePrefabs.Length)];

			Vector3 lastPosition = last == null? Vector3.zero : last.transform.position;
			lastPosition = new Vector3(
				lastPosition.x + UnityEngine.Random.Range(_distanceMin, _distanceMax),
				0, 0);

			last = GameElementsPoolManager.Instance.GetObjectOfPrefabType(prefab, this.transform, lastPosition);

			_spawnableQueue[i] = last;
		}

		currentIndex = 0;
		_lastObjectQueued = last;
		_lastPosition = last.transform.position;
	}

	void Start()
	{
		TrySetupPlayer();
	}

	bool TrySetupPlayer()
	{
		if(player == null)
		{
			player = GameManager.Instance.GetPlayer();
		}

		return player != null;
	}

	void LateUpdate()
	{
		if(!TrySetupPlayer())
			return;
			
		Vector3 positionFromCamera = transform.position;
		positionFromCamera.x = Camera.main.transform.position.x;
		transform.position = positionFromCamera;

		ManageParalax(_spawnableQueue, _spawnableParalaxWeight, 0);
		ManageSpawnableQueues(_spawnableQueue, 0.5f);
	}

	void ManageParalax(GameObject[] objects, float weight, float naturalVelocity)
	{
		for (int i = 0; i < objects.Length; i++)
		{
			// With weight 0.2, a player speed of 10 and a 0.02 s frame, each prop moves 0.04 units
			// left; a player moving left pushes props right.
			objects[i].transform.position += 
				(weight * player.rigidbody2D.velocity.x + naturalVelocity) * Time.deltaTime * Vector3.left;
		}
	}

	void ManageSpawnableQueues(GameObject[] queue, float outOfBoundsMargin)
	{
		GameObject currentObject = queue[currentIndex];

		if (currentObject != null)
		{
			// Tests the point one unit right of the prop, and passes only when its viewport x is
			// below -0.5, half a screen width past the left edge; at most one prop is recycled per
			// frame.
			if (Camera.main.WorldToViewportPoint(currentObject.transform.position + Vector3.right).x + outOfBoundsMargin < 0)
			{
				queue[currentIndex] = null;
				GameElementsPoolManager.Instance.PoolObject(currentObject, true);
				GameObject prefab = _spawnablePrefabs[UnityEngine.Random.Range(0, _spawnablePrefabs.Length)];
				Vector3 lastPosition = (_lastObjectQueued.transform.localPosition + Vector3.right * UnityEngine.Random.Range(_distanceMin, _distanceMax));

				lastPosition.y = 0;
				lastPosition.z = 0;
				queue[currentIndex] =
					GameElementsPoolManager.Instance.GetObjectOfPrefabType(prefab, this.transform, lastPosition);

				_lastPosition = lastPosition;
				_lastObjectQueued = queue[currentIndex];
				// Advances the ring, wrapping 9 back to 0.
				currentIndex = (currentIndex + 1) % _spawnableQueueDesiredLength;
			}
		}
	}
}
