/*
 * Gives a pooled bird a random facing, then checks the player's distance ten times a second.
 * Within a wider radius it fires a sound event once; within the closer radius it plays its flying
 * animation, fires a second event and tweens itself away. OnUnpoolObject clears both one-shot
 * flags so a reused bird reacts again, and both pool callbacks cancel any running tween.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {
   

#region Unity Methods
    void Awake () 
	{
        // do not run the code in editor mode
        if (LevelEditorGlobals.IsInEditMode)
        {
            return;
        }
        _animator = GetComponent<Animator>();
        _player = GameManager.Instance.GetPlayer();
        InvokeRepeating("HandleState", 0.5f, 0.1f);
    }
#endregion
    
#region Methods

    void HandleState()
    {
    	
    	if(!this.gameObject.activeSelf || this.transform.localScale.x ==0)
    	{
    		return;
    	}
    	if(this._adjustScale)
    	{
    		// Integer Range excludes its upper bound, so this yields 0 or 1, and the scale becomes
    		// -1 or 1, mirroring the bird at random.
    		int scale = UnityEngine.Random.Range(0,2) * 2 - 1;
    		Vector3 localScale = this.transform.localScale;
            localScale.x = scale;
            this.transform.localScale = localScale;
            this._adjustScale = false;
    	}
    	float distance = (this.transform.position - _player.transform.position).sqrMagnitude;
    	float max_distance = _maxPlayerDistance * _maxPlayerDistance;
    	// Distances are compared squared: with a maximum of 3, the sound fires at a squared
    	// distance of 27 (about 5.2 units) and flight starts at 9 (3 units).
    	if(!_hasTweeted && distance<=max_distance*3)
    	{
    		_hasTweeted = true;
    		MasterAudio.FireCustomEvent("OnBirdsVisible");
    	}
    	if(!_isFlying &&  distance<=max_distance)
    	{
    		_isFlying = true;
    		_animator.Play("bird_flying_default");
    		MasterAudio.FireCustomEvent("OnBirdsFly");
    		Vector3 tp = this.transform.position;
    		// The bird flies against its facing, 1.2 to 2 units along x and always 10 units up,
    		// over 1.5 s.
    		tp.x = this.transform.position.x - UnityEngine.Random.Range(1.2f,2f) * this.transform.localScale.x;
    		tp.y = this.transform.position.y + 10;
    		if(_currentTween != null)
    		{
    			_currentTween.cancel();
    		}
    		_currentTween = LeanTween.move(this.gameObject, tp, 1.5f).setEase(LeanTweenType.easeInQuad);
    		
    	}
    }
  	
    void OnPoolObject()
	{
		if(_currentTween != null)
		{
			_currentTween.cancel();
		}
	}
	
	void OnUnpoolObject()
	{
		if(_currentTween != null)
		{
			_currentTween.cancel();
		}
		_isFlying=false;
		_hasTweeted=false;
		_animator.Play("idle");
		_adjustScale=true;
	}

#endregion

#region Private Fields
    Animator _animator;
    GameObject _player;

    bool _isFlying = false;
    bool _hasTweeted = false;
    bool _adjustScale = false;

    float _maxPlayerDistance = 3f;

    LTDescr _currentTween;
#endregion
}
