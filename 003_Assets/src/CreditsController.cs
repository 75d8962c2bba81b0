/*
 * Scrolls this object upward each frame at 0.5 units per second, or at 2.5 while the mouse button
 * is held and no sprite button is pressed, and moves it back near the bottom of the GUI camera
 * view once lastTransform rises past the top.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;

    public Transform lastTransform;

    private GameObject guiCamera;

    private float speed = 0.5f;

    // Use this for initialization
    void Awake()
    {
        guiCamera = GameObject.FindGameObjectWithTag(Tags.GUICamera);
    }

    // Use this for initialization
    void Start()
    {
        resetPosition();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.up * speed * Time.deltaTime);

        if (Input.GetMouseButton(0) && !GUILayerManager.IsSpriteButtonPressed)
        {
            speed = 2.5f;
        }
        else
        {
            speed = 0.5f;
        }

        // Viewport y of 1 is the top screen edge.
        if (lastTransform.position.y > guiCamera.camera.ViewportToWorldPoint(new Vector3(0, 1)).y)
        {
            resetPosition();
        }
    }

    private void resetPosition()
    {
        transform.position = GameObject.FindGameObjectWithTag(Tags.GUICamera).camera.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 0));
        // The z of 0 keeps the credits on the same depth plane each reset.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
    }
}
