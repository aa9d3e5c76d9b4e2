// Stand-in for UnityEngine's Resources: the prefabs and assets the host registers by name, else a
// file of that name under the resources folder (Game/Resources by default), loaded as a TextAsset
// (or a Texture2D for image files), else null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		private static string s_Folder;

		/// <summary>Host hook: the folder of resource files.</summary>
		public static string Folder
		{
			get { return s_Folder ?? (s_Folder = FindDefaultFolder()); }
			set
			{
				s_Folder = value;
				s_Loaded.Clear();
			}
		}

		/// <summary>Host hook: makes obj (usually an asset from Engine.CreateAsset) loadable by name.</summary>
		public static void Register(string name, Object obj)
		{
			s_Registered[name] = obj;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object registered;
			if (s_Registered.TryGetValue(path, out registered) && registered && systemTypeInstance.IsInstanceOfType(registered))
				return registered;

			string key = systemTypeInstance.Name + ":" + path;
			Object loaded;
			if (s_Loaded.TryGetValue(key, out loaded))
				return loaded;
			loaded = LoadFile(path, systemTypeInstance);
			if (loaded != null)
				s_Loaded[key] = loaded;
			return loaded;
		}

		private static Object LoadFile(string path, Type type)
		{
			string folder = Folder;
			string directory = folder == null ? null : Path.GetDirectoryName(Path.Combine(folder, path));
			if (directory == null || !Directory.Exists(directory))
				return null;
			string fileName = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(directory))
			{
				if (Path.GetFileNameWithoutExtension(file) != fileName)
					continue;
				string extension = Path.GetExtension(file).ToLowerInvariant();
				bool image = extension == ".png" || extension == ".jpg" || extension == ".jpeg";
				Object asset = null;
				if (image && (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)))
					asset = Texture2D.FromBytes(File.ReadAllBytes(file));
				else if (!image && (type == typeof(TextAsset) || type == typeof(Object)))
					asset = new TextAsset(File.ReadAllBytes(file));
				if (asset != null)
				{
					asset.name = fileName;
					return asset;
				}
			}
			return null;
		}

		private static string FindDefaultFolder()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string candidate = Path.Combine(dir.FullName, "Game", "Resources");
					if (Directory.Exists(candidate))
						return candidate;
				}
			}
			return null;
		}

		internal static void ResetState()
		{
			s_Registered.Clear();
			s_Loaded.Clear();
			s_Folder = null;
		}
	}
}
