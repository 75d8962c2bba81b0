/*
 * A bomb explodes once when the player's default collider hits it. It disables its collider, hides
 * its sprite, plays an explosion drawn in front, notifies the player and fires a sound event.
 * OnUnpoolObject restores it for reuse.
 */
using UnityEngine;

public class BombController : MonoBehaviour {


#region Unity Methods
    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _defaultSprite = _spriteRenderer.sprite;
        _animator = GetComponent<Animator>();
    }


	void OnUnpoolObject(){
		collider2D.enabled = true;
		_exploded = false;
		_spriteRenderer.sprite = _defaultSprite;	
		_spriteRenderer.sortingOrder = -10;
	}
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!_exploded && collision.collider.CompareTag(Tags.Player_DefaultCollider))
        {
			collider2D.enabled = false;
			_exploded = true;
			_spriteRenderer.sprite = null;
            _animator.Play("big_explosion_01");
			// Raised so the explosion draws over other sprites; unpooling returns it to -10.
			_spriteRenderer.sortingOrder = 1000;
            collision.gameObject.BroadcastMessage("OnPlayerCollidedWithBomb");
			MasterAudio.FireCustomEvent("OnPlayerHitBomb");
		} 
	}
#endregion

#region Private Fields
	bool _exploded;
	SpriteRenderer _spriteRenderer;
    Sprite _defaultSprite;
    Animator _animator;
#endregion
}
