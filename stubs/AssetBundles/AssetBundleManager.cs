// Stand-in for the engine vendor's asset-bundle manager sample: a bundle is a folder (named by
// its tag) under the source directory, which is taken from the project's root; an asset is a
// file in it. Nothing is decoded: a loaded sprite is named after its file.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	public static class Utility
	{
		public static string GetPlatformName() => "Android";
	}

	public class AssetBundleLoadManifestOperation : IEnumerator
	{
		public object Current => null;
		public bool MoveNext() => false;
		public void Reset() { }

		/// <summary>True while the manifest is still loading.</summary>
		public bool Update() => false;
	}

	public class AssetBundleLoadAssetOperation : IEnumerator
	{
		private readonly string path;
		internal AssetBundleLoadAssetOperation(string path) { this.path = path; }
		public object Current => null;
		public bool MoveNext() => false;
		public void Reset() { }
		public T GetAsset<T>() where T : UnityEngine.Object, new() => new T { name = Path.GetFileNameWithoutExtension(path) };
	}

	public class AssetBundleManager : MonoBehaviour
	{
		private static string directory;

		public static void SetSourceAssetBundleDirectory(string relativePath) =>
			directory = Environment.CurrentDirectory + relativePath;

		/// <summary>Null when the source directory does not exist.</summary>
		public static AssetBundleLoadManifestOperation Initialize() =>
			Directory.Exists(directory) ? new AssetBundleLoadManifestOperation() : null;

		/// <summary>Null when the bundle holds no such asset.</summary>
		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			string path = Path.Combine(directory, assetBundleName ?? "", assetName);
			return File.Exists(path) ? new AssetBundleLoadAssetOperation(path) : null;
		}
	}
}
