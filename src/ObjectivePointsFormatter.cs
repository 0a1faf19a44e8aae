/*
 * Formats points by display type. Distance goes through TextUtil, time is shown zero-padded as
 * mm:ss or, from one hour up, as hh:mm:ss, and anything else is shown with group separators.
 */
using System;
using UnityEngine;

public static class ObjectivePointsFormatter {
	public static string Get(int points, ObjectivePointsDisplayType displayType) {
		switch (displayType) {
			case ObjectivePointsDisplayType.Distance:
				return TextUtil.GetDistanceString(points);
			case ObjectivePointsDisplayType.Time:
				// Points are treated as seconds; 3725 reaches the hour branch and gives 01:02:05,
				// while 125 gives 02:05.
				TimeSpan ts = TimeSpan.FromSeconds(points);
				if (ts.TotalHours >= 1) {
					// Whole TotalHours are used, so hours past 24 keep counting, for example
					// 25:00:00.
					return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
				} else {
					return string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
				}
			default:
				return string.Format("{0:N0}", points);
		}
	}
}
