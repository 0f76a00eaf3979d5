// Stand-in for the store's client library (Steamworks): the store answers unpaid. No DLC is
// installed and installing fails; only a test's own call may mark a DLC as owned.
using System.Collections.Generic;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value) { m_AppId = value; }
    }

    public static class SteamApps
    {
        private static readonly HashSet<uint> owned = new HashSet<uint>();

        public static bool BIsDlcInstalled(AppId_t appID) => owned.Contains(appID.m_AppId);

        public static bool InstallDLC(AppId_t appID) => false;

        /// <summary>For tests only (internal to the test project).</summary>
        internal static void SetOwnedForTest(AppId_t appID, bool isOwned)
        {
            if (isOwned)
            {
                owned.Add(appID.m_AppId);
            }
            else
            {
                owned.Remove(appID.m_AppId);
            }
        }
    }
}
