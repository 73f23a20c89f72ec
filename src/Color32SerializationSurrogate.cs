/*
 * Serializes a Color32 as four named byte fields, r, g, b and a, and rebuilds it from them.
 */
using System.Runtime.Serialization;
using UnityEngine;

public class Color32SerializationSurrogate : ISerializationSurrogate
{
	public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
	{
		var color = (Color32)obj;
		info.AddValue("r", color.r);
		info.AddValue("g", color.g);
		info.AddValue("b", color.b);
		info.AddValue("a", color.a);
	}

	public object SetObjectData(
		object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
	{
		// Color32 is a struct, so the cast unboxes a copy; the filled-in copy must be returned for
		// the formatter to use it.
		var color = (Color32)obj;
		color.r = info.GetByte("r");
		color.g = info.GetByte("g");
		color.b = info.GetByte("b");
		color.a = info.GetByte("a");
		return color;
	}
}
