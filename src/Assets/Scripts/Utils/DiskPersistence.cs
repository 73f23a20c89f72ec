using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UniRx;
using UnityEngine;

#pragma warning disable SYSLIB0011 // BinaryFormatter: enabled in Game.csproj for these files

namespace Assets.Scripts.Utils
{
	/// <summary>
	/// Keeps one T in a file under Application.persistentDataPath, written with BinaryFormatter and
	/// the shared surrogates (Color32).
	/// </summary>
	public class DiskPersistence<T>
	{
		readonly string path;

		/// <param name="path"> Relative to persistentDataPath, with a leading slash: "/catalog.dat". </param>
		public DiskPersistence(string path)
		{
			this.path = path;
		}

		string FullPath
		{
			get { return Application.persistentDataPath + path; }
		}

		public void Save(T value)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FullPath));
			using (var file = File.Create(FullPath))
			{
				Formatter().Serialize(file, value);
			}
		}

		/// <summary>
		/// Reads the file now and replays the value, or errors when it is missing or corrupt.
		/// </summary>
		public IObservable<T> LoadAsync()
		{
			var result = new AsyncSubject<T>();
			T value;
			try
			{
				value = Read(File.ReadAllBytes(FullPath));
			}
			catch (Exception e)
			{
				result.OnError(e);
				return result;
			}
			result.OnNext(value);
			result.OnCompleted();
			return result;
		}

		public T LoadFromBytes(TextAsset asset)
		{
			return Read(asset.bytes);
		}

		static T Read(byte[] bytes)
		{
			using (var stream = new MemoryStream(bytes))
			{
				return (T)Formatter().Deserialize(stream);
			}
		}

		static BinaryFormatter Formatter()
		{
			return new BinaryFormatter(DiskPersistenceHelper.SurrogateSelector, DiskPersistenceHelper.AllContexts);
		}
	}

	public static class DiskPersistenceHelper
	{
		/// <summary> Surrogates for types that are not serializable themselves; AppCon adds Color32's. </summary>
		public static readonly SurrogateSelector SurrogateSelector = new SurrogateSelector();

		public static readonly StreamingContext AllContexts = new StreamingContext(StreamingContextStates.All);
	}
}
