using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads a master table (a cache file or the bytes GetProto answered) with the game's protobuf
/// serializer.
/// </summary>
public class LocalFileDeserializer : MonoBehaviour
{
	public void DeserializObject<T>(FileInfo file, Action<T[]> onLoaded, Action onFailed) {
		using (var stream = file.OpenRead()) {
			Deserialize(stream, onLoaded, onFailed);
		}
	}

	public void DeserializObject<T>(byte[] proto, Action<T[]> onLoaded, Action onFailed) {
		using (var stream = new MemoryStream(proto)) {
			Deserialize(stream, onLoaded, onFailed);
		}
	}

	private static void Deserialize<T>(Stream stream, Action<T[]> onLoaded, Action onFailed) {
		T[] rows;
		try {
			rows = (T[])new GodzillaClientSerializer().Deserialize(stream, null, typeof(T[]));
		} catch (Exception e) {
			Debug.Log(e);
			onFailed();
			return;
		}
		onLoaded(rows);
	}
}
