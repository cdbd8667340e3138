using UnityEngine;
using Steamworks;

public class SteamHandler : MonoBehaviour {

    /// <summary>
    /// All of these are identifiers used to get and set availability, and status, of achievements.
    /// </summary>
    public enum Achievements {
        /// <summary>
        /// Each member name is sent to Steam as the achievement's API name, so renaming or
        /// reordering a member changes which achievement unlocks.
        /// </summary>
        a1, a2, a3, a4, a5, a6, a7, a8, a9, a10,
        a11, a12, a13, a14, a15, a16, a17, a18, a19, a20,
        a21, a22, a23, a24, a25, a26, a27, a28, a29, a30,
        a31, a32, a33, a34, a35, a36, a37, a38, a39
    };

    CGameID _gameId;

    private void Start() {
        if (SteamManager.Initialized) {
            string name = SteamFriends.GetPersonaName();
            Debug.Log("name: " + name);
            _gameId = new CGameID(SteamUtils.GetAppID());
        }
    }

    /// <summary>
    /// Unlocks an achievement for the Steam profile
    /// </summary>
    /// <param name="achId"> The achievement to unlock </param>
    public void UnlockAchievement(Achievements achId) {
        if (!SteamManager.Initialized) {
            return;
        }

        string achname = achId.ToString();
        print("achievement unlocked: " + achname);
        SteamUserStats.SetAchievement(achname);
        // SetAchievement only changes the local copy; StoreStats uploads it to Steam.
        SteamUserStats.StoreStats();
    }

    /// <summary>
    /// Resets all Steam stats and achievements
    /// </summary>
    public void ResetSteamStats() {
        if (!SteamManager.Initialized) { return; }
        // Passing true clears achievements as well as stats.
        SteamUserStats.ResetAllStats(true);
    }

    private void Update() {
    }
}
