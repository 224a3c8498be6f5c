// Stand-in for the Steam wrapper: always initialised, achievements kept in memory.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly List<string> Unlocked = new List<string>();
        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = Unlocked.Contains(name);
            return true;
        }
        /// <summary>
        /// Every name is accepted and true is returned here, where Steamworks.NET returns false for
        /// an achievement the app does not define.
        /// </summary>
        public static bool SetAchievement(string name)
        {
            if (!Unlocked.Contains(name))
            {
                Unlocked.Add(name);
            }
            return true;
        }
        /// <summary>
        /// Nothing is sent anywhere in this stub; the real call queues an upload of stats and
        /// achievements to Steam.
        /// </summary>
        public static bool StoreStats() => true;
    }
}

public static class SteamManager
{
    public static bool Initialized => true;
}
