/*
 * Switches the player's weapon by keeping one of seven objects, weapons1 to weapons7, active,
 * driven by the scroll wheel, number keys 1 to 7 and a dynamite key. currentweapon is a zero-based
 * index into those objects. Scrolling moves it and sets weaponswitching, and the switch in Update
 * then activates the matching object or falls back to previousWeapon. IsWeaponActive decides
 * whether a slot can be selected from its parent's active state and clears weaponswitching when it
 * cannot. The dynamite key shows weapons4, calls PS4.ThrowDynamite, and Dynamitewait restores the
 * earlier slot after 0.4 s while Update is blocked.
 */
using UnityEngine;
using System.Collections;
using System.Security.Policy;

public class weaponswap : MonoBehaviour {
    public GameObject[] weapons = new GameObject[6]; 
    public bool weaponswitching;
    /// <summary>
    /// Zero-based: 0 selects weapons1 and 6 selects weapons7; Update clamps it to 0 through 6 after
    /// the switch.
    /// </summary>
    public int currentweapon;
    /// <summary>
    /// Slot to return to when a selection fails or a dynamite throw ends.
    /// </summary>
    public int previousWeapon;
    /// <summary>
    /// Read from weapons4 in Awake and used for ThrowDynamite, so weapons4 must carry a
    /// PlayerShooting4.
    /// </summary>
    PlayerShooting4 PS4;
    public GameObject weapon1;
    public GameObject weapon2;
    public GameObject weapon3;
    public GameObject weapon4;
    public GameObject weapon5;
    public GameObject weapon6;
    public GameObject weapon7;
 
    public GameObject weapons1;
    public GameObject weapons2;
    public GameObject weapons3;
    public GameObject weapons4;
    public GameObject weapons5;
    public GameObject weapons6;
    public GameObject weapons7;
    public bool isDynamitThrowing;


    public GameObject activeweapon;


    void Awake()
    {
    	// ResetFlags leaves weaponswitching true, so the first Update runs the switch and applies
    	// currentweapon, 0 by default, which activates weapons1 if it is selectable.
    	ResetFlags();

        weapons2.SetActive(false);
        weapons3.SetActive(false);
        weapons4.SetActive(false);
        weapons5.SetActive(false);
        weapons6.SetActive(false);
        weapons7.SetActive (false);
        weapons1.SetActive(true);

    	PS4 = weapons4.GetComponent<PlayerShooting4>();
    }

    void ResetFlags()
    {
    	// Fix any state issues that could be left
		isDynamitThrowing = false;
		// Makes the next Update reapply currentweapon, bringing the active object back in line
		// with the index.
		weaponswitching = true;
		// Index 3 is weapons4, the object used for the dynamite throw; a reset sends selection
		// back to previousWeapon instead of keeping it.
		if (currentweapon == 3) {
			currentweapon = previousWeapon;
		}
    }

    void OnEnable()
	{
		// Fix any state issues that could be left
		ResetFlags();
	}

	private IEnumerator Dynamitewait(){

        // Until this is cleared 0.4 s later, Update returns at once. weapons4 is then hidden, and
        // setting weaponswitching makes the next Update reactivate the slot saved in
        // previousWeapon.
        isDynamitThrowing = true;

        yield return new WaitForSeconds(0.4f);

        weapons4.SetActive (false);
        currentweapon = previousWeapon;
        weaponswitching = true;
        isDynamitThrowing = false;
}

    // Update is called once per frame
    void Update ()
    {

        // While a throw is under way, no scroll, number-key or dynamite input is read.
        if (isDynamitThrowing)
        {
            return;
        }
        if(Input.GetKeyDown(InputManager.Dynamite))
        {
            // The throw needs weapons4 to be selectable; a failed check also clears
            // weaponswitching inside IsWeaponActive.
            if (IsWeaponActive(weapons4))
            {
                // Saved so Dynamitewait can restore it; every other weapon is hidden before
                // weapons4 is shown.
                previousWeapon = currentweapon;
                if (weapons1 != null) weapons1.SetActive(false);
                if (weapons2 != null) weapons2.SetActive(false);
                if (weapons3 != null) weapons3.SetActive(false);
                if (weapons5 != null) weapons5.SetActive(false);
                if (weapons6 != null) weapons6.SetActive(false);
                if (weapons7 != null) weapons7.SetActive(false);

                weapons4.SetActive(true);
                PS4.ThrowDynamite();

                StartCoroutine(Dynamitewait());
            }
        }

        

        // Example: scrolling up at 6 gives 7, which no case matches, so weaponswitching stays
        // true; the clamp below sets 6 and the next frame's switch reactivates weapons7.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
        	previousWeapon = currentweapon;
            currentweapon = currentweapon + 1;
            weaponswitching = true;
            
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
        	previousWeapon = currentweapon;
            currentweapon = currentweapon - 1;
            weaponswitching = true;
            
        }
        if (weaponswitching)
        {
        	// Each case first asks IsWeaponActive. An unselectable slot puts currentweapon back to
        	// previousWeapon and stops switching. Example: at 1, scrolling to 2 while weapons3's
        	// parent is inactive returns the index to 1 and leaves weapons2 shown.
        	switch(currentweapon)
        	{
				case 0:
					if (!IsWeaponActive(weapons1))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons1 != null) weapons1.SetActive(true);
					weaponswitching = false;
					break;

				case 1:
					if (!IsWeaponActive(weapons2))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons2 != null) weapons2.SetActive(true);
					weaponswitching = false;
					break;

				case 2:
					if (!IsWeaponActive(weapons3))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons3 != null) weapons3.SetActive(true);
					weaponswitching = false;
					break;

				case 3:
					if (!IsWeaponActive(weapons4))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons4 != null) weapons4.SetActive(true);
					weaponswitching = false;
					break;

				case 4:
					if (!IsWeaponActive(weapons5))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons5 != null) weapons5.SetActive(true);
					weaponswitching = false;
					break;

				case 5:
					if (!IsWeaponActive(weapons6))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons7 != null) weapons7.SetActive(false);

					if (weapons6 != null) weapons6.SetActive(true);
					weaponswitching = false;
					break;

				case 6:
					if (!IsWeaponActive(weapons7))
					{
						currentweapon = previousWeapon;
						break;
					}
					if (weapons1 != null) weapons1.SetActive(false);
					if (weapons2 != null) weapons2.SetActive(false);
					if (weapons3 != null) weapons3.SetActive(false);
					if (weapons4 != null) weapons4.SetActive(false);
					if (weapons5 != null) weapons5.SetActive(false);
					if (weapons6 != null) weapons6.SetActive(false);

					if (weapons7 != null) weapons7.SetActive(true);
					weaponswitching = false;
					break;
			}
		}
        
        // The clamp runs after the switch, so an out-of-range index only affects what the next
        // frame's switch sees.
        if (currentweapon < 0)
        {
            currentweapon = 0;
        }
        if (currentweapon > 6)
        {
            currentweapon = 6;
        }


        // Number keys skip weaponswitching and previousWeapon and set currentweapon directly when
        // the slot is selectable.
        if (Input.GetKeyDown("1"))
        {
			if (IsWeaponActive(weapons1))
			{
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons3 != null) weapons3.SetActive(false);
				if (weapons4 != null) weapons4.SetActive(false);
				if (weapons5 != null) weapons5.SetActive(false);
				if (weapons6 != null) weapons6.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);
			
				if (weapons1 != null) weapons1.SetActive(true);
				currentweapon = 0;
			}
        }

        if (Input.GetKeyDown("2"))
        {
			if (IsWeaponActive(weapons2))
			{
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons3 != null) weapons3.SetActive(false);
				if (weapons4 != null) weapons4.SetActive(false);
				if (weapons5 != null) weapons5.SetActive(false);
				if (weapons6 != null) weapons6.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);
			
				if (weapons2 != null) weapons2.SetActive(true);
				currentweapon = 1;
			}
        }

        if (Input.GetKeyDown("3"))
        {
			if (IsWeaponActive(weapons3))
			{
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons4 != null) weapons4.SetActive(false);
				if (weapons5 != null) weapons5.SetActive(false);
				if (weapons6 != null) weapons6.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);
			
				if (weapons3 != null) weapons3.SetActive(true);
				currentweapon = 2;
			}
        }

        if (Input.GetKeyDown("4"))
        {
			if (IsWeaponActive(weapons4))
			{
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons3 != null) weapons3.SetActive(false);
				if (weapons5 != null) weapons5.SetActive(false);
				if (weapons6 != null) weapons6.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);
			
				if (weapons4 != null) weapons4.SetActive(true);
				currentweapon = 3;
			}
        }

		if (Input.GetKeyDown("5"))
		{
			if (IsWeaponActive(weapons5))
			{
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons3 != null) weapons3.SetActive(false);
				if (weapons4 != null) weapons4.SetActive(false);
				if (weapons6 != null) weapons6.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);

				if (weapons5 != null) weapons5.SetActive(true);
				currentweapon = 4;
			}		
		}

		if (Input.GetKeyDown("6"))
		{
			if (IsWeaponActive(weapons6))
			{
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons3 != null) weapons3.SetActive(false);
				if (weapons4 != null) weapons4.SetActive(false);
				if (weapons5 != null) weapons5.SetActive(false);
				if (weapons7 != null) weapons7.SetActive(false);

				if (weapons6 != null) weapons6.SetActive(true);
				currentweapon = 5;
			}
		}

		if (Input.GetKeyDown ("7"))
		{	if(IsWeaponActive(weapons7)){
				if (weapons1 != null) weapons1.SetActive(false);
				if (weapons2 != null) weapons2.SetActive(false);
				if (weapons3 != null) weapons3.SetActive (false);
				if (weapons4 != null) weapons4.SetActive (false);
				if (weapons5 != null) weapons5.SetActive (false);
				if (weapons6 != null) weapons6.SetActive (false);

				if (weapons7 != null) weapons7.SetActive (true);
				currentweapon = 6;}


			}

        
    }
	
	/// <summary>
    /// Check if a weapon can be activated. Returns true if it can, false if it is not selectable by the user.
    /// If the weapon is not selectable, force the weaponswitching state back to default.
    /// </summary>
	bool IsWeaponActive(GameObject weapon)
	{
		// Selectability comes from the parent's own activeSelf, not the weapon's, so a weapon this
		// script has hidden stays selectable while its parent is on. A null weapon, or one without
		// a parent, counts as not selectable.
		bool isActive = false;
		if (weapon != null)
		{
			Transform ourParent = weapon.transform.parent;
			isActive = ourParent != null && ourParent.gameObject.activeSelf;
		}
		if (!isActive)
		{
			// Any failed check, including those from the number-key and dynamite paths, cancels a
			// pending scroll switch.
			weaponswitching = false;
		}
		return isActive;
	}
}
