using System;

public static class DateTimeUtils
{
	/// <summary>
	/// True when a and b are at most span apart, in either order.
	/// </summary>
	public static bool IsWithin(DateTime a, TimeSpan span, DateTime b)
	{
		return (a - b).Duration() <= span;
	}

	/// <summary>
	/// True when more than age has passed since time (local clock, DateTime.Now). DateTime.MinValue,
	/// the default, is older than any age.
	/// </summary>
	public static bool IsOlderThan(this DateTime time, TimeSpan age)
	{
		return DateTime.Now - time > age;
	}
}
