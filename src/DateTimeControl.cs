using System;

public static class DateTimeControl {

    // The clock, in whole seconds since 1970-01-01 UTC.
    public static long getNowTimeSeconds() {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
