/*
 * The sync version given to a locally changed row: the seconds since 1970 (UTC), so that a row
 * changed here is newer than every version pulled before it and is picked up by the next push.
 * SyncVersion and TimeHelper are the same counter under the names other screens call it by.
 */
using System;

public static class SyncClock
{
    public static int ady(bool local)
    {
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    public static int NextVersion(bool local) { return ady(local); }
    public static int GetLocalSynchVersion(bool local) { return ady(local); }
}

public static class SyncVersion
{
    public static int ady(bool local) { return SyncClock.ady(local); }
    public static int Next(bool local) { return SyncClock.ady(local); }
    public static int GetNext(bool local) { return SyncClock.ady(local); }
}

public static partial class TimeHelper
{
    public static int ady(bool local) { return SyncClock.ady(local); }
    public static int GetSyncVersion(bool local) { return SyncClock.ady(local); }
    public static int GetVersion(bool local) { return SyncClock.ady(local); }
    public static int NewVersion(bool local) { return SyncClock.ady(local); }
    public static int GetNetTimeSecod(bool local) { return SyncClock.ady(local); }
}
