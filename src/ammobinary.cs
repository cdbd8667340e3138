/*
 * Converts the state of up to six weapons into a list of serializable WeaponSave records and back.
 * Each weapon's state is the static ammo and clip counts on its PlayerShooting class plus the
 * active flag of the parent object of its assigned component. GetCurrentWeapons builds one record
 * per assigned component, tagged with an identifier from 2 to 7. SetCurrentWeapons walks a list
 * and restores each record by identifier, and it skips identifiers its switch does not know.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One weapon's saved state; Identifier selects which weapon the record restores into.
/// </summary>
[Serializable]
public class WeaponSave {
    public int Identifier;
    public int Ammo;
    public int Clip;
    public bool IsEnabled;
}

public class WeaponSaveManager : MonoBehaviour {

    #region WeaponDefinitions

    /// <summary>
    /// A null component leaves that weapon out of saves. Each component's parent object is what
    /// gets switched on or off.
    /// </summary>
    public PlayerShooting2 PS2;
    public PlayerShooting3 PS3;
    public PlayerShooting4 PS4;
    public PlayerShooting5 PS5;
    public PlayerShooting6 PS6;
    public PlayerShooting7 PS7;

    #endregion


    #region Saving

    /// <summary>
    /// Ammo and clip are read from static fields, so the saved counts do not depend on which
    /// component instance is assigned, only on whether one is.
    /// </summary>
    public List<WeaponSave> GetCurrentWeapons() {
        List<WeaponSave> weapons = new List<WeaponSave>();
        if(PS2 != null) {
            weapons.Add(new WeaponSave() {
                Identifier = 2,
                Ammo = PlayerShooting2.ammo2,
                Clip = PlayerShooting2.clip,
                IsEnabled = PS2.transform.parent.gameObject.activeSelf
            });
        }
        if (PS3 != null) {
            weapons.Add(new WeaponSave() {
                Identifier = 3,
                Ammo = PlayerShooting3.ammo3,
                Clip = PlayerShooting3.clip,
                IsEnabled = PS3.transform.parent.gameObject.activeSelf
            });
        }
        if (PS4 != null) {
            // Weapon 4 has only an ammo count, so its Clip keeps the default of 0.
            weapons.Add(new WeaponSave() {
                Identifier = 4,
                Ammo = PlayerShooting4.ammo4,
                IsEnabled = PS4.transform.parent.gameObject.activeSelf
            });
        }
        if (PS5 != null) {
            weapons.Add(new WeaponSave() {
                Identifier = 5,
                Ammo = PlayerShooting5.ammo5,
                Clip = PlayerShooting5.clip,
                IsEnabled = PS5.transform.parent.gameObject.activeSelf
            });
        }
        if (PS6 != null) {
            weapons.Add(new WeaponSave() {
                Identifier = 6,
                Ammo = PlayerShooting6.ammo6,
                Clip = PlayerShooting6.clip,
                IsEnabled = PS6.transform.parent.gameObject.activeSelf
            });
        }
        if (PS7 != null) {
            weapons.Add(new WeaponSave() {
                Identifier = 7,
                Ammo = PlayerShooting7.ammo7,
                Clip = PlayerShooting7.clip,
                IsEnabled = PS7.transform.parent.gameObject.activeSelf
            });
        }

        return weapons;
    }

    #endregion

    #region Loading

    /// <summary>
    /// The list must not be null. Records apply in list order, so with a duplicate identifier the
    /// later record wins. Cases 2 to 6 need their component assigned, while case 7 still restores
    /// the counts when PS7 is missing.
    /// </summary>
    public void SetCurrentWeapons(List<WeaponSave> weapons) {
        foreach (var weapon in weapons) {
            switch (weapon.Identifier) {
                case 2:
                    PS2.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting2.ammo2 = weapon.Ammo;
                    PlayerShooting2.clip = weapon.Clip;
                    break;
                case 3:
                    PS3.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting3.ammo3 = weapon.Ammo;
                    PlayerShooting3.clip = weapon.Clip;
                    break;
                case 4:
                    PS4.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting4.ammo4 = weapon.Ammo;
                    // Any saved Clip value for weapon 4 is ignored.
                    break;
                case 5:
                    PS5.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting5.ammo5 = weapon.Ammo;
                    PlayerShooting5.clip = weapon.Clip;
                    break;
                case 6:
                    PS6.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting6.ammo6 = weapon.Ammo;
                    PlayerShooting6.clip = weapon.Clip;
                    break;
                case 7:
                    if (PS7 != null)
                        PS7.transform.parent.gameObject.SetActive(weapon.IsEnabled);
                    PlayerShooting7.ammo7 = weapon.Ammo;
                    PlayerShooting7.clip = weapon.Clip;
                    break;
            }
        }
    }

    #endregion



}
