/*
 * Controls a set of confetti particle systems drawn above a given canvas. The OnPlayConfetti and
 * OnStopConfetti messages switch them on and off by setting the emission rate of every system.
 */
using UnityEngine;

public class CameraParticlesController : MonoBehaviour {

    //=====================================
    // Attributes
    //=====================================
    public Canvas canvas;
    public ParticleSystem[] confetti;
    public float confettiEmissionRateOn;


    //=====================================
    // [Awake]
    //=====================================
    private void Awake()
    {
        // Starts with emission at zero, so no confetti spawns until OnPlayConfetti arrives.
        OnStopConfetti();

        // Getting the top canvas to render the particle system
        for (int i = 0; i < confetti.Length; ++i)
        {
            confetti[i].renderer.sortingLayerName = canvas.sortingLayerName;
            // Adding 1000 to the canvas order keeps the particles in the canvas's sorting layer
            // but draws them after it.
            confetti[i].renderer.sortingOrder = canvas.sortingOrder + 1000;
        }
    }
    

    //=====================================
    // [OnStopConfetti] Message receiver
    //=====================================
    void OnStopConfetti()
    {
        SetConfettiEmissionRate(0f);
    }

    //=====================================
    // [OnPlayConfetti] Message receiver
    //=====================================
    void OnPlayConfetti()
    {
        SetConfettiEmissionRate(confettiEmissionRateOn);
    }

	
	//=====================================
	// [SetConfettiEmissionRate]
	//=====================================
	void SetConfettiEmissionRate(float target)
	{
		for( int i = 0; i < confetti.Length; ++i )
		{
			confetti[i].emissionRate = target;
		}
	}
}
