/*
 * Every frame, rewrites up to six ammo labels from the static counters of the matching
 * PlayerShooting classes, shown as clip/ammo; for example, clip 5 and ammo 30 show "5/30".
 * Unassigned labels are skipped, so a scene can hold only some of them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ammoupdate : MonoBehaviour {

    public TextMeshProUGUI PlayerShooting2AmmoText2;
    public TextMeshProUGUI PlayerShooting3AmmoText3;
    public TextMeshProUGUI PlayerShooting4AmmoText4;
    public TextMeshProUGUI PlayerShooting5AmmoText5;
    public TextMeshProUGUI PlayerShooting6AmmoText6;
    public TextMeshProUGUI PlayerShooting7AmmoText7;

    // Update is called once per frame
    void Update () {

        if(PlayerShooting2AmmoText2 != null)
            PlayerShooting2AmmoText2.text = PlayerShooting2.clip + "/" + PlayerShooting2.ammo2.ToString();

        if (PlayerShooting3AmmoText3 != null)
            PlayerShooting3AmmoText3.text = PlayerShooting3.clip + "/" + PlayerShooting3.ammo3.ToString();

        // Weapon 4 has no clip counter, so only its ammo number is shown.
        if (PlayerShooting4AmmoText4 != null)
            PlayerShooting4AmmoText4.text = PlayerShooting4.ammo4.ToString();

        if (PlayerShooting5AmmoText5 != null)
            PlayerShooting5AmmoText5.text = PlayerShooting5.clip + "/" + PlayerShooting5.ammo5.ToString();

        if (PlayerShooting6AmmoText6 != null)
            PlayerShooting6AmmoText6.text = PlayerShooting6.clip + "/" + PlayerShooting6.ammo6.ToString();

        if (PlayerShooting7AmmoText7 != null)
            PlayerShooting7AmmoText7.text = PlayerShooting7.clip + "/" + PlayerShooting7.ammo7.ToString();

        }
    }
