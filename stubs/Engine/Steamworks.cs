// Stand-in for the Steam client with its C# binding (Steamworks.NET) and the SteamManager script
// that starts it. Only what the game calls: SteamManager.Initialized, SteamFriends.GetPersonaName,
// SteamUtils.GetAppID, CGameID and SteamUserStats.SetAchievement / StoreStats / ResetAllStats.
// It acts as a running client: the persona name and app id come from the STEAM_PERSONA_NAME and
// STEAM_APP_ID environment variables (defaults "Player" and 480); achievements are kept in
// SteamAchievements.txt (one API name a line) under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the client when it wakes; made on first use when no scene holds one, and kept across scene loads.</summary>
public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    bool initialized;

    static SteamManager Instance
    {
        get
        {
            if (instance == null) new GameObject("SteamManager").AddComponent<SteamManager>();
            return instance;
        }
    }

    public static bool Initialized { get { return Instance.initialized; } }

    void Awake()
    {
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(gameObject);
        initialized = Steamworks.SteamClient.Start();
    }

    void OnDestroy()
    {
        if (instance != this) return;
        instance = null;
        Steamworks.SteamClient.Shutdown();
    }
}

namespace Steamworks
{
    /// <summary>The stand-in client's state: who is signed in, which app runs, which achievements are set.</summary>
    internal static class SteamClient
    {
        internal static bool running;
        internal static string persona;
        internal static uint appId;
        internal static HashSet<string> achievements = new HashSet<string>();

        static string StoreFile { get { return Path.Combine(Application.persistentDataPath, "SteamAchievements.txt"); } }

        internal static bool Start()
        {
            persona = Environment.GetEnvironmentVariable("STEAM_PERSONA_NAME");
            if (string.IsNullOrEmpty(persona)) persona = "Player";
            if (!uint.TryParse(Environment.GetEnvironmentVariable("STEAM_APP_ID"), out appId)) appId = 480;
            achievements = File.Exists(StoreFile) ? new HashSet<string>(File.ReadAllLines(StoreFile).Where(l => l.Length > 0)) : new HashSet<string>();
            running = true;
            Debug.Log("Steam: client started for " + persona + ", app " + appId + ", achievements: " + List());
            return true;
        }

        internal static void Shutdown() { running = false; }

        internal static string List() { return achievements.Count == 0 ? "none" : string.Join(", ", achievements.OrderBy(a => a.Length).ThenBy(a => a)); }

        internal static bool Store()
        {
            if (!running) return false;
            File.WriteAllLines(StoreFile, achievements.OrderBy(a => a.Length).ThenBy(a => a));
            Debug.Log("Steam: stats stored, achievements: " + List());
            return true;
        }
    }

    public struct CGameID
    {
        public ulong m_GameID;
        public CGameID(ulong id) { m_GameID = id; }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() { return SteamClient.persona; }
    }

    public static class SteamUtils
    {
        public static uint GetAppID() { return SteamClient.appId; }
    }

    public static class SteamUserStats
    {
        /// <summary>Sets the achievement in the local copy; StoreStats keeps it.</summary>
        public static bool SetAchievement(string name)
        {
            if (!SteamClient.running) return false;
            SteamClient.achievements.Add(name);
            Debug.Log("Steam: achievement " + name + " set");
            return true;
        }

        public static bool StoreStats() { return SteamClient.Store(); }

        /// <summary>Resets the stats (the game keeps none) and, when asked, the achievements, and stores that.</summary>
        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (!SteamClient.running) return false;
            if (bAchievementsToo) SteamClient.achievements.Clear();
            Debug.Log("Steam: all stats reset" + (bAchievementsToo ? " with achievements" : ""));
            return SteamClient.Store();
        }
    }
}
