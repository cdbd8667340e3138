// TEMPORARY placeholder so the rest builds; replaced by the stand-ins in stubs/ (issue 10).
namespace Steamworks { public struct CGameID{ public CGameID(ulong v){} } public static class SteamFriends{ public static string GetPersonaName(){return "";} } public static class SteamUtils{ public static uint GetAppID(){return 0;} } public static class SteamUserStats{ public static bool SetAchievement(string s){return false;} public static bool StoreStats(){return false;} public static bool ResetAllStats(bool b){return false;} } }
public class SteamManager : UnityEngine.MonoBehaviour { public static bool Initialized => false; }
namespace BeautifulDissolves { public class Dissolve : UnityEngine.MonoBehaviour { public void TriggerDissolve(){} public void TriggerReverseDissolve(){} } }
