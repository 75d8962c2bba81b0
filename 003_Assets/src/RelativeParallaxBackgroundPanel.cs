/*
 * Each frame, scrolls this renderer's texture to the right in step with the player's rightward
 * speed plus a constant drift, wrapping the offset so the background loops.
 */
using UnityEngine;

public class RelativeParallaxBackgroundPanel : MonoBehaviour
{
    private GameObject _player;
    private float _damping = 100f;
    private float _maxOffset = 1f;

    public float parallaxWeight;
    public float naturalVelocity;

    void Start()
    {
        TrySetupPlayer();
    }

    bool TrySetupPlayer()
    {
        if(_player == null)
            _player = GameManager.Instance.GetPlayer();
        return _player != null;
    }

    void LateUpdate()
    {
        if (TrySetupPlayer() == false)
            return;

        // Example: with weight 1, speed 10, drift 0 and a 0.02 s frame, the offset grows by 0.2 /
        // 100 = 0.002. Moving left adds nothing.
        var currentOffset = renderer.material.mainTextureOffset + (Vector2.right * ((parallaxWeight * Mathf.Max(0, _player.rigidbody2D.velocity.x) + naturalVelocity) * Time.deltaTime)) / _damping;

        if (currentOffset.x > _maxOffset) {
            currentOffset.x -= _maxOffset;
        }

        renderer.material.mainTextureOffset = currentOffset;
    }
}
