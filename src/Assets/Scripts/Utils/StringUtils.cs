namespace Assets.Scripts.Utils
{
	public static class StringUtils
	{
		/// <summary> Each '|' becomes a line break: "Sorry!|Try again" shows on two lines. </summary>
		public static string PipeBreak(this string text)
		{
			return text.Replace('|', '\n');
		}
	}
}
