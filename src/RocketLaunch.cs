/*
 * Plays the rocket's launch or explosion sequence. Update starts a sequence when the launch or
 * launchExplosion flag is set, and each sequence then runs as a chain of timed Invoke steps.
 * Enabling the object sets launch, so every enable starts a normal launch. Each sequence first
 * calls resetState, which cancels pending steps and puts engines, particles and the animation back
 * at their first frame. The class talks to the camera through the shared flags launchZoom,
 * offSteam and explode.
 */
using UnityEngine;

public class RocketLaunch : MonoBehaviour {
    public GameObject[] preStartSteam;
    public AudioClip[] explosionSounds;
    public bool launch;
    public bool launchExplosion;
    public bool rocketLaunched;
    public GameObject engineFirstPhase;
    public GameObject engineSecondPhase;
    public GameObject engineBooster1;
    public GameObject engineBooster2;
    public GameObject engine1;
    public GameObject engine2;
    public GameObject steam1;
    public GameObject steam2;
    public GameObject cloudEngine;
    public GameObject explosionObject;
    public GameObject explosionObject1;
    public GameObject explosionObject2;
    public GameObject explosionObject3;

    public cameraMovement cam;

    public bool isLaunching;

    public bool canExplode = true;
	
	void OnEnable()
	{
		canExplode = true;
		isLaunching = false;
		// Picked up by the next Update, which starts the launch.
		launch = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (launch == true)
		{
			isLaunching = true;
			resetState();

			
			isLaunching = true;
        for (int i = 0; i < preStartSteam.Length; i++)
            preStartSteam[i].SetActive(true);
        
        // rocket animation
        engine1.SetActive( true);
        engine2.SetActive( true);
        
        // Launch timeline in seconds: the animation starts at 20, the boosters drop at 50, they
        // are hidden at 55 and the animation stops at 65.
        Invoke("playAnimation", 20);
		
		Invoke("BoostersFall", 50);
		
		Invoke("HideBoosters", 55);
		
		Invoke("StopAnimation", 65);
			// Cleared so each request starts the sequence only once.
			launch = false;
		}
		if (launchExplosion == true)
		{
			isLaunching = true;
			resetState();
			
			for (int i = 0; i < preStartSteam.Length; i++)
				preStartSteam[i].SetActive( true);
			
			// rocket animation
			
			Invoke("playAnimation", 20);
			
			// The explosion comes at 33 s and the cleanup 0.7 s later. Explode then plays the
			// sound 2 s after that, and at 50 s after that (83 s in all) turns the explosion off
			// and clears isLaunching.
			Invoke("Explode", 33);
			Invoke("ExplodeWait", 33.7f);
			launchExplosion = false;
		}

        // The camera raises offSteam; the steam is hidden and the flag is cleared so this runs
        // once.
        if (cam.offSteam == true)
        {
            for (int i = 0; i < preStartSteam.Length; i++)
                preStartSteam[i].SetActive(false);
            cam.offSteam = false;
        }

        // Explosions are held back while the engine cloud's particles are alive.
        if (cloudEngine.particleSystem.IsAlive() == true)
        {
            canExplode = false;
	    }
        else
            canExplode = true;
	}

    /// <summary>
    /// Shows the rocket frozen at the first frame of "RocketLaunch" without playing it.
    /// </summary>
    public void showRocket()
    {
        engine1.SetActive(true);
        engine2.SetActive(true);
        renderer.enabled = true;

        animation.Stop();
        this.gameObject.SampleAnimation(animation.GetClip("RocketLaunch"), 0);
    }

    void playAnimation()
    {

		cam.launchZoom = true;

		rocketLaunched = true;
		animation.Play();
        engineFirstPhase.SetActive(true);
        engineSecondPhase.SetActive(true);
        engineBooster1.SetActive(true);
        engineBooster2.SetActive(true);
	}
	
	//llama a las funciones q hacen q se caigan los coheteros
	void BoostersFall()
	{
        engineBooster1.SetActive(false);
        engineBooster2.SetActive(false);
		// Equal and opposite sideways impulses push the two side engines apart.
		engine1.rigidbody.AddRelativeForce(new Vector3(-5, 0, 0), ForceMode.Impulse);
		engine2.rigidbody.AddRelativeForce(new Vector3(5, 0, 0), ForceMode.Impulse);

        steam1.SetActive(true);
        steam2.SetActive(true);
        steam1.particleSystem.enableEmission = true;
        steam2.particleSystem.enableEmission = true;
           
    }
	
	void HideBoosters()
	{
		engine1.SetActive(false);
		engine2.SetActive(false);
	}
	void StopAnimation()
	{
		animation.Stop();
		this.renderer.enabled = false;
	}
	
	void Explode()
	{
        explosionObject.SetActive(true);

        animation.Stop();

        Invoke("soundExplosion", 2);
		

        Invoke("turnOffExplosion", 50);
	}

	/// <summary>
	/// Hides the rocket and all engine effects, then sets cam.explode.
	/// </summary>
	void ExplodeWait()
	{
		animation.Stop();
		this.renderer.enabled = false;

		engine1.SetActive(false);
		engine2.SetActive(false);
		engineFirstPhase.SetActive(false);
		engineSecondPhase.SetActive(false);
        cam.offSteam = false;
		engineBooster1.SetActive(false);
		engineBooster2.SetActive(false);
		cam.explode = true;
	}

    public void resetState()
    {
        this.engine1.SetActive(true);
        this.engine2.SetActive(true);
        this.renderer.enabled = true;
        this.explosionObject.particleSystem.Clear();
        this.explosionObject1.particleSystem.Clear();
        this.explosionObject2.particleSystem.Clear();
        this.explosionObject3.particleSystem.Clear();
        
        this.engineBooster1.particleSystem.Clear();
        this.engineBooster2.particleSystem.Clear();

        this.explosionObject.SetActive(false);

        // Cancels the pending steps of an earlier launch or explosion, so none of them can change
        // a new one part way through.
        this.CancelInvoke();

        // Turning the steam off, then on again with Clear restarts the effect from empty.
        for (int i = 0; i < preStartSteam.Length; i++)
            preStartSteam[i].SetActive(false);
		//show steam again
		for (int i = 0; i < this.preStartSteam.Length; i++)
		{
			this.preStartSteam[i].SetActive(true);
			this.preStartSteam[i].particleSystem.Clear();
		}
        
        animation.Stop();
        this.gameObject.SampleAnimation(animation.GetClip("RocketLaunch"), 0);
        
    }


    void turnOffExplosion()
    {
        explosionObject.SetActive(false);
        // Besides OnEnable, this is the only place that sets isLaunching back to false.
        isLaunching = false;
    }

    void soundExplosion()
    {
        int index = UnityEngine.Random.Range(0, explosionSounds.Length);
        audio.clip = explosionSounds[index];
        audio.Play();
    }

    /// <summary>
    /// Schedules the explosion at 0.5 s and the cleanup 0.1 s after it. resetState is not called,
    /// so steps already scheduled still run.
    /// </summary>
    public void destroy()
    {
        Invoke("Explode", 0.5f);
        Invoke("ExplodeWait", 0.6f);
       
    }

    /// <summary>
    /// Only turns on the third explosion object; the rocket stays as it is.
    /// </summary>
    public void microDestroy()
    {
        explosionObject3.SetActive(true);
    }
}
