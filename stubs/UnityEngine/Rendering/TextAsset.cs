// Stand-in for the Unity engine's TextAsset: the text or bytes of a Resources file.
using System;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(byte[] bytes) { data = bytes; }

		public byte[] bytes => (byte[])data.Clone();
		/// <summary>The bytes as UTF-8, without a byte-order mark.</summary>
		public string text => data.AsSpan().StartsWith(new byte[] { 0xEF, 0xBB, 0xBF })
			? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
	}
}
