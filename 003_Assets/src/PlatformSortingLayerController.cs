/*
 * When the player's default or water collider overlaps this trigger, the player's sprite moves to
 * this platform's sorting layer, one order below it, so it is drawn behind the platform. On exit
 * it returns to the Default layer at order 0.
 */
using UnityEngine;

public class PlatformSortingLayerController : MonoBehaviour {
    private SpriteRenderer _spriteRenderer;
    private SpriteRenderer _playerSpriteRenderer;

    void Awake() {
        _spriteRenderer = GetComponent<SpriteRenderer>();

        // In the level editor the player renderer is not looked up.
        if(!LevelEditorGlobals.IsInEditMode)
            _playerSpriteRenderer = GameManager.Instance.GetPlayerRenderer();
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag(Tags.Player_DefaultCollider) || other.CompareTag(Tags.Player_WaterCollider)) {
            _playerSpriteRenderer.sortingLayerName = _spriteRenderer.sortingLayerName;
            // Platform order 5 puts the player at order 4.
            _playerSpriteRenderer.sortingOrder = _spriteRenderer.sortingOrder - 1;
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (other.CompareTag(Tags.Player_DefaultCollider) || other.CompareTag(Tags.Player_WaterCollider)) {
            // While overlapping, the layer and order are applied again only if the layer differs
            // and the player's order is above the intended one.
            if (_playerSpriteRenderer.sortingLayerName != _spriteRenderer.sortingLayerName &&
                _playerSpriteRenderer.sortingOrder > _spriteRenderer.sortingOrder - 1)
            {
                _playerSpriteRenderer.sortingLayerName = _spriteRenderer.sortingLayerName;
                _playerSpriteRenderer.sortingOrder = _spriteRenderer.sortingOrder - 1;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag(Tags.Player_DefaultCollider) || other.CompareTag(Tags.Player_WaterCollider)) {
            // Platform order 5 with the player at 4 resets it. With the player at 2, something
            // else has already lowered it, so it is left alone.
            if (_playerSpriteRenderer.sortingOrder >= _spriteRenderer.sortingOrder - 1) {
                _playerSpriteRenderer.sortingLayerName = Layers.Default;
                _playerSpriteRenderer.sortingOrder = 0;
            }
        }
    }
}
