/*
 * A ring bobs up and down until the player's default collider enters it. It then plays its explode
 * animation and, 0.2 s later, gives either a rightward push to the player or extra game time.
 * While the animator is in the ExplodeShine state both sprites are made transparent, and OnEnable
 * makes them opaque again, so a re-enabled ring shows and moves once more.
 */
using UnityEngine;

public class BonusRingController : MonoBehaviour {
	public float movementSpeed;
	public float movementAmplitude;
	public float bonusValue;
	public RingBonusType bonusType;
	public SpriteRenderer bgSprite;
	public SpriteRenderer fgSprite;
	Animator _animator;
	float _phase;
	bool _isMoving = true;
	// Use this for initialization
	void Start () {
		if (LevelEditorGlobals.IsInEditMode) {
			return;
		}
		
		// Integer Range excludes 360, so the phase is 0 to 359 degrees; it keeps rings with equal
		// speeds from bobbing in step.
		_phase = UnityEngine.Random.Range(0,360);
	}

	void OnEnable()
	{
		if (LevelEditorGlobals.IsInEditMode)
		{
			return;
		}
		_isMoving = true;
		if(bgSprite.color.a == 0)
		{
			bgSprite.color = new Color(1,1,1,1);
		}
		if(fgSprite.color.a == 0)
		{
			fgSprite.color = new Color(1,1,1,1);
		}
	}
	
	void Awake()
	{
		if (LevelEditorGlobals.IsInEditMode)
		{
			return;
		}
		_animator = GetComponentInChildren<Animator>();
		
	}

	// Update is called once per frame
	void Update () {
		if (LevelEditorGlobals.IsInEditMode) {
			return;
		}
		if(_isMoving)
		{
			Vector2 position = (Vector2)transform.position;
			// The constant turns the degree phase into radians, and the sine gives a signed step
			// for each frame, so the ring swings about its start with an amplitude of
			// movementAmplitude divided by movementSpeed.
			float speed = Mathf.Sin(0.0174532925f * _phase + Time.time * movementSpeed) * movementAmplitude * Time.deltaTime;
			position += Vector2.up * speed;
			transform.position = (Vector3)position;
		}
		if(_animator.GetCurrentAnimatorStateInfo(0).nameHash==Animator.StringToHash("Base.ExplodeShine")){
			if(bgSprite.color.a != 0){
				bgSprite.color = new Color(1,1,1,0);
			}
			if(fgSprite.color.a != 0){
				fgSprite.color = new Color(1,1,1,0);
			}
		}
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.Player_DefaultCollider))
        {
			_animator.SetTrigger("ExplodeOnAir");
			_isMoving=false;

			Invoke("GiveBonus",0.2f);
		}
	}


	void GiveBonus (){
		if (bonusType == RingBonusType.Speed)
        {
			// A speed ring pushes the player right by bonusValue and broadcasts ShowTrail to the
			// player's parent; any other type adds bonusValue to the remaining time.
			GameManager.Instance.GetPlayer().SendMessage("AddExternalForce", Vector2.right * bonusValue);
			GameManager.Instance.GetPlayer().transform.parent.BroadcastMessage ("ShowTrail");
			EventTracker.Instance.SetEvent("JumpThroughRingSpeed",1);
			EventTracker.Instance.ActivateEvent("JumpThroughRingSpeed");
        }
        else
        {
			GameManager.Instance.RemainingTime += bonusValue;
        }
	}
    
    public enum RingBonusType
    {
        Speed,
        Time
    }
}
