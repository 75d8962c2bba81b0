/*
 * Tints the player's sprite material and plays a pooled water splash in response to dive, water,
 * bomb and continue messages. Dives tween "_Color" between white and a light blue through
 * LeanTween. _blockColorAnimation stops tweens still running from overwriting a color set
 * directly. _exploded holds the sprite black until a continue restores the color saved at the
 * explosion.
 */
using UnityEngine;

public class WoodySpriteController : MonoBehaviour {

	const string _waterSplashPrefabPath = "Prefabs/GamePlay/Water_Splash";


	//=====================================
    // Attributes and Properties
    //=====================================
    SpriteRenderer _spriteRenderer;
    Color _spriteColorOnDive = new Color( 0.5f, 0.8f, 1f, 1f );
	Color _spriteDefaultColor = Color.white;
	Color _spritePreviousColor;
	Color _spriteBlackColor = new Color( 0.1f, 0.1f, 0.1f, 1f );

	GameObject _waterSplash;
	GameObject _waterSplashPrefab;
	Animator _waterAnimator;
	bool _blockColorAnimation;
	bool _exploded;

	//=====================================
	// [Awake]
	//=====================================
	void Awake ()
	{
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		_spriteRenderer.color = _spriteDefaultColor;

		// One pooled splash is prepared here. The first dive takes it from the pool and keeps it
		// for every later splash.
		_waterSplashPrefab = Resources.Load( _waterSplashPrefabPath ) as GameObject;
		GameElementsPoolManager.Instance.CreatePool( _waterSplashPrefab, 1 );
	}


	//=====================================
	// [Update]
	//=====================================
	void Update ()
	{
		// Rewritten every frame, so the sprite returns to black after any other color change while
		// exploded.
		if( _exploded ){
			_spriteRenderer.material.SetColor( "_Color", _spriteBlackColor );
		}
	}


    //=====================================
    // Messages Receivers (General)
    //=====================================
    void OnPlayerDiveStart()
    {
    	if( _exploded ){
    		return;
    	}
    	_blockColorAnimation = false;
    	// LeanTween feeds values from 0 to 1 over 0.25 s into AnimateToOnDiveColor.
    	LeanTween.value( gameObject, AnimateToOnDiveColor, 0, 1, 0.25f );

    	// Position and activate water animation
    	if( !_waterSplash ){
    		_waterSplash = GameElementsPoolManager.Instance.GetObjectOfPrefabType( _waterSplashPrefab, null, Vector3.zero );
    		_waterAnimator = _waterSplash.GetComponent<Animator>();
    	}

    	Vector3 position = Vector3.zero;
		// The splash sits 0.04 to the right of the player at y -0.3. On dive start an x scale of
		// -1 mirrors it, and on dive end it is shown unmirrored.
		position.x = GameManager.Instance.GetPlayer().transform.position.x + 0.04f;
		position.y = -0.3f;
		_waterSplash.transform.position = position;
		_waterSplash.transform.localScale = new Vector3( -1, 1, 1 );
    	_waterAnimator.SetTrigger( "TriggerSplash" );
    }

    //=====================================
    // Messages Receivers (General)
    //=====================================
    void OnPlayerDiveEnd()
    {
    	if( _exploded ){
    		return;
    	}
    	_blockColorAnimation = false;
    	LeanTween.value( gameObject, AnimateToDefaultColor, 0, 1, 0.1f );
    	
    	Vector3 position = Vector3.zero;
		position.x = GameManager.Instance.GetPlayer().transform.position.x + 0.04f;
		position.y = -0.3f;
    	// Position and activate water animation
    	if( _waterSplash && _waterAnimator ){
	    	_waterSplash.transform.position = position;
			_waterSplash.transform.localScale = Vector3.one;
	    	_waterAnimator.SetTrigger( "TriggerSplash" );
    	}
    }

	//=====================================
    // Messages Receivers (General)
    //=====================================
    void OnPlayerStayedOnWater()
    {
    	if( _exploded ){
    		return;
    	}
    	// Blocking stops a running dive tween from tinting the sprite after it has been snapped to
    	// white.
    	_blockColorAnimation = true;
    	_spriteRenderer.material.SetColor( "_Color", _spriteDefaultColor );
    }

	//=====================================
    // Messages Receivers (General)
    //=====================================
    void OnPlayerCollidedWithBomb()
    {
    	_exploded = true;
    	_blockColorAnimation = true;
    	// The color at the moment of the hit is saved so that a continue can restore it.
    	_spritePreviousColor = _spriteRenderer.material.GetColor( "_Color" );
    	_spriteRenderer.material.SetColor( "_Color", _spriteBlackColor );
    }

    //=====================================
    // Messages Receivers (General)
    //=====================================
    void RestartGameUsingContinue()
    {
    	// Clearing the block lets later dive tweens run again. Without an explosion, the sprite
    	// goes back to white.
    	_blockColorAnimation = false;
    	if( _exploded ){
    		_exploded = false;
    		_spriteRenderer.material.SetColor( "_Color", _spritePreviousColor );
    	}
    	else{
    		_spriteRenderer.material.SetColor( "_Color", Color.white );
    	}
    }


	//=====================================
	// [AnimateLerpColor]
	//=====================================
	void AnimateToDefaultColor( float value )
	{
		if( _blockColorAnimation ){
			return;
		}
		// A value of 0.5 gives the midpoint of (0.5, 0.8, 1) and white, which is (0.75, 0.9, 1).
		_spriteRenderer.material.SetColor( "_Color", Color.Lerp( _spriteColorOnDive, _spriteDefaultColor, value ) );
	}

	//=====================================
	// [AnimateLerpColor]
	//=====================================
	void AnimateToOnDiveColor( float value )
	{
		if( _blockColorAnimation ){
			return;
		}
		_spriteRenderer.material.SetColor( "_Color", Color.Lerp( _spriteDefaultColor, _spriteColorOnDive, value ) );
	}
}
