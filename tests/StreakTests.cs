/*
 * Checks the daily streak against the calendar. The saved count and last date are loaded first,
 * then today is set by hand, so the real clock plays no part.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StreakTests
{
    /// <summary>
    /// The count grows by one only on the next calendar day and stays put on the same day. Any gap
    /// or a date going backwards resets it to 0; for example, 2024-02-28 to 2024-03-01 is two days
    /// in a leap year, so it gives 0.
    /// </summary>
    [Theory]
    [InlineData("2026-03-10", "2026-03-11", 2, 3)]
    [InlineData("2026-03-10", "2026-03-10", 2, 2)]
    [InlineData("2026-03-10", "2026-03-12", 2, 0)]
    [InlineData("2026-01-31", "2026-02-01", 2, 3)]
    [InlineData("2026-01-30", "2026-02-01", 2, 0)]
    [InlineData("2026-04-30", "2026-05-01", 2, 3)]
    [InlineData("2026-04-29", "2026-05-01", 2, 0)]
    [InlineData("2024-02-29", "2024-03-01", 2, 3)]
    [InlineData("2024-02-28", "2024-03-01", 2, 0)]
    [InlineData("2026-02-28", "2026-03-01", 2, 3)]
    [InlineData("2025-12-31", "2026-01-01", 2, 3)]
    [InlineData("2025-12-30", "2026-01-01", 2, 0)]
    [InlineData("2026-03-11", "2026-03-10", 2, 0)]
    public void ConsecutiveDaysFollowTheCalendar(string last, string today, int count, int expected)
    {
        // The date is written in invariant culture, as Player.Day writes it for the game.
        new Player("ConsecutiveDayCount=" + count, "LastPlayedDate=" + DateTime.Parse(last).ToString(CultureInfo.InvariantCulture)).Start();
        UnlockManager unlock = new GameObject("UnlockManager").AddComponent<UnlockManager>();
        unlock.getConsecutiveCount();
        unlock.getLastDateTime();
        unlock.CurrentDateTime = DateTime.Parse(today, CultureInfo.InvariantCulture);

        unlock.CalculateForConsecutiveDays();

        Assert.Equal(expected, unlock.ConsecutiveDayCount);
    }
}
