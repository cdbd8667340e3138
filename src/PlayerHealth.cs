using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerHealth : MonoBehaviour
{
	public int startingHealth = 1000;                              // The amount of health the player starts the game with.
	public int currentHealth;                                      // The current health the player has.
	public Image damageImage;                                      // Reference to an image to flash on the screen on being hurt.
	public AudioClip deathClip;                                    // The audio clip to play when the player dies.
	public AudioClip hurtClip;                                     // The audio clip to play when the player is hurt.
	public float flashSpeed = 5f;                                  // The speed the damageImage will fade at.
	public Color flashColour = new Color(1f, 0f, 0f, 0.1f);
	public AudioSource playerAudio;                                // Reference to the AudioSource component.
	public GameObject healthoverlay;
	public GameObject maincamera;
	public GameObject deathcamera;
	public GameObject soldierlegs;
	public GameObject playermodel;
	CharacterController cc;
	public FirstPersonController FPC;
	GameObject player;
	Vector3 Spawnpoint = new Vector3(0, 1, 0);
	Explosion explosion;
	public bool isDead;                                            // Whether the player is dead.
	public bool isRespawn = false;

	// checkpoint
	public bool isLoadCheckPoint = false;
	bool damaged;

	public hpmasking healthHud;
	public saveload sl;
	void Awake()
	{
		// Requires an object tagged Manager carrying saveload, or Awake throws.
		sl = GameObject.FindGameObjectWithTag("Manager").GetComponent<saveload>();
		// Setting up the references.
		currentHealth = startingHealth;		// Set the initial health of the player.
		if(healthoverlay != null)
			healthoverlay.SetActive(false);
		if(cc == null)
			cc = GetComponent<CharacterController>();
		if(deathcamera != null)
			deathcamera.SetActive(false);
		if(playermodel != null)
			playermodel.SetActive(false);
	}

	void Update()
	{
		if (isRespawn) {
			// One-shot flag, cleared here so OnSpawn starts once per request.
			isRespawn = false;
			StartCoroutine(OnSpawn());
		}

		// If the player has just been damaged...
		if (damaged) {
			damageImage.color = flashColour;
			if (healthoverlay != null) 
				healthoverlay.SetActive (true);
			// Every damaged frame starts its own timer, so the overlay hides one second after the
			// earliest pending hit.
			StartCoroutine(overlaywait());
		}else if(damageImage != null){
			// Fades a share of the remaining colour each frame. At 60 fps, 5 × 1/60 ≈ 0.083.
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
		}
		// Cleared every frame so a hit flashes once and fading resumes on the next frame.
		damaged = false;
		// The isDead check keeps Death from running again while the death sequence waits.
		if (currentHealth <= 0 && !isDead) {
			Death ();
		}
	}

	public void TakeDamage(int amount)
	{
		// Damage is ignored once health is spent. A single hit can still push it below zero, which
		// Death clamps back to 0.
		if (currentHealth <= 0)
			return;
		// Set the damaged flag so the screen will flash.
		damaged = true;
		// Reduce the current health by the damage amount.
		currentHealth -= amount;
		// Change the UI elements appropriately.
		if(healthHud != null)
			healthHud.setHP(currentHealth);
		
		// Play the hurt sound effect.
		if(playerAudio != null && hurtClip != null)
			playerAudio.PlayOneShot(hurtClip, 0.5F);
	}
	IEnumerator overlaywait(){
		yield return new WaitForSeconds(1);
		if (healthoverlay != null) {
			healthoverlay.SetActive (false);
		}
	}
	public void Death(){
		currentHealth = 0;
		if(healthHud != null)
			healthHud.setHP(currentHealth);
		isDead = true;
		ActivateDeathCamera (true);
		// Play the dying sound effect at the player's location.
		if(playerAudio != null && deathClip != null)
			playerAudio.PlayOneShot(deathClip, 1F);
		StartCoroutine (Die ());
	}
	IEnumerator Die(){
		yield return new WaitForSeconds (10);
		ActivateDeathCamera (false);
		// LoadScene finishes on a later frame, so the flag and LoadGame below still run before the
		// new scene starts.
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		saveload._loadGameOnStart = true;
		sl.LoadGame(0);
	}
	IEnumerator OnSpawn(){
		yield return new WaitForSeconds (1);
		Clear ();
	}
	public void Clear(){
		isDead = false;
		damaged = false;
		if(cc != null)
			cc.enabled = true;
	}
	/// <summary>
	/// Swaps first-person parts for the death view: the camera, legs, controller and FPC go off
	/// while the death camera and full model come on.
	/// </summary>
	public void ActivateDeathCamera(bool activate){
		if(maincamera != null)
			maincamera.SetActive (!activate);
		if(soldierlegs != null)
			soldierlegs.SetActive (!activate);
		if(cc != null)
			cc.enabled = !activate;
		if(deathcamera != null)
			deathcamera.SetActive (activate);
		if(playermodel != null)
			playermodel.SetActive (activate);
		if(FPC != null)
			FPC.enabled = !activate;
	}
}
