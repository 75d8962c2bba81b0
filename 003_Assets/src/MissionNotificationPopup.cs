/*
 * Popup that shows a mission message in textLabel and removes its own object when
 * DestroyNotifcation runs.
 */
using UnityEngine;
using UnityEngine.UI;


public class MissionNotificationPopup : MonoBehaviour
{
    public Text textLabel = null;

    public void SetDescription(string description)
    {
        textLabel.text = description;
    }

    /// <summary>
    /// Run by animation.
    /// </summary>
    public void DestroyNotifcation()
    {
        Destroy(gameObject);
    }
}
