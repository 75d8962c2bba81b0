/*
 * Drives the HUD power-up clock. It registers itself with the power-up manager on Awake and starts
 * hidden. For each power-up message it shows the clock with that power-up's icon and plays the
 * container animation. HidePowerUpItems, which StartCountDownAnimation also calls, hides
 * everything again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpContainerController : MonoBehaviour
{
	
	public Animator animatorController;
    
    public GameObject PowerUpClock;
    public Image MagnetImage;
    public Image FreezeImage;
    public Image IceImage;
    public Image DoubleCoinImage;
    
    public void StartCountDownAnimation()
    {
        HidePowerUpItems();
    }

	void Awake ()
	{
		PowerUpsManager.Instance.PowerUpClock = this;
	}

	void Start()
	{
		PowerUpClock.SetActive(false);

        MagnetImage.enabled = false;
        FreezeImage.enabled = false;
        DoubleCoinImage.enabled = false;
        IceImage.enabled = false;
	}
    
    public void StartPowerUpAnimation(PowerUpMessage msg)
    {
        PowerUpMessage m = msg;
        PowerUpClock.SetActive(true);

        MagnetImage.enabled = false;
        FreezeImage.enabled = false;
        DoubleCoinImage.enabled = false;
        IceImage.enabled = false;


        // Any power-up other than Magnet or TimeFreeze shows the double-coin icon. TimeFreeze
        // shows both the freeze and the ice images.
        if (m.PowerUp == PowerUpEnum.Magnet)
        {
            MagnetImage.enabled = true;
        }
        else if (m.PowerUp == PowerUpEnum.TimeFreeze)
        {
            FreezeImage.enabled = true;
            IceImage.enabled = true;
        }
        else
        {
            DoubleCoinImage.enabled = true;
        }

        // AnimationTime sets the animator's playback speed multiplier, not a duration.
        animatorController.speed = m.AnimationTime;
        animatorController.Play("ShowPowerUpContainer");
    }

    
    public void HidePowerUpItems()
    {
        PowerUpClock.SetActive(false);

        MagnetImage.enabled = false;
        FreezeImage.enabled = false;
        DoubleCoinImage.enabled = false;
        IceImage.enabled = false;
    }
}
