// Stand-in for the rest of the Unity engine API that the scripts call: values (Vector3, Color...),
// time, random numbers, input, Application, PlayerPrefs (a plain text file), Resources (the
// Resources/ folder, blank placeholders for art), audio, colliders, the camera, WWW and the yield
// instructions. Sounds, URLs, screenshots and logs print one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")";
		}
	}

	// Held as Euler angles: nothing here renders a rotation.
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { x = euler.x, y = euler.y, z = euler.z };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf
	{
		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// The maximum is excluded.
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		// The maximum is included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return (float)(rng.Next(0, 1000001) / 1000000.0); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log", message == null ? "Null" : message.ToString());
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// Always zero in this stub; Unity gives the pointer's position in pixels.
		/// </summary>
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		// Taps reach the buttons through the start; nothing polls the raw pointer here.
		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to Android here, whatever the host; Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/'); }
		}

		public static string persistentDataPath
		{
			get { return Engine.PersistentDataPath; }
		}

		/// <summary>
		/// productName and version are fixed here; Unity reads them from the Player Settings.
		/// </summary>
		public static string productName
		{
			get { return "Game"; }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static string loadedLevelName
		{
			get { return Engine.SceneName; }
		}

		public static void OpenURL(string url)
		{
			Engine.Print("url", url);
		}

		// Writes a blank one-pixel PNG where the screenshot would go.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromHexString(
				"89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C489" +
				"0000000B49444154789C6360000200000500017A5EAB3F0000000049454E44AE426082"));
			Engine.Print("screenshot", filename);
		}
	}

	// Ints and strings in a plain text file under Application.persistentDataPath, one
	// "i|s <tab> key <tab> value" line each, written through on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.txt"); }
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] cells = line.Split('\t');
				if (cells.Length != 3)
				{
					continue;
				}
				string v = Uri.UnescapeDataString(cells[2]);
				values[Uri.UnescapeDataString(cells[1])] = cells[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Engine.PersistentDataPath);
			File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		// A blank clip: one second of nothing.
		public float length
		{
			get { return 1f; }
		}
	}

	public static class Resources
	{
		// A file under Resources/ (any extension, any case) is a TextAsset; Audio/<name> is a blank
		// clip; anything else is a blank placeholder prefab.
		public static Object Load(string path)
		{
			string dir = Engine.ResourcesRoot;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length && dir != null; i++)
			{
				bool bLast = i == parts.Length - 1;
				string match = null;
				if (Directory.Exists(dir))
				{
					foreach (string entry in Directory.EnumerateFileSystemEntries(dir).OrderBy(e => e, StringComparer.Ordinal))
					{
						string n = Path.GetFileName(entry);
						bool bFile = File.Exists(entry);
						if (bLast ? bFile && string.Equals(Path.GetFileNameWithoutExtension(n), parts[i], StringComparison.OrdinalIgnoreCase)
							: !bFile && string.Equals(n, parts[i], StringComparison.OrdinalIgnoreCase))
						{
							match = entry;
							break;
						}
					}
				}
				dir = match;
			}
			if (dir != null)
			{
				return new TextAsset { name = parts[parts.Length - 1], text = File.ReadAllText(dir) };
			}
			if (parts.Length == 2 && string.Equals(parts[0], "Audio", StringComparison.OrdinalIgnoreCase))
			{
				return new AudioClip { name = parts[1] };
			}
			// Unity gives null for a path with no asset; here a missing path still gives a
			// placeholder, cached per path by Engine.LoadPrefab.
			return Engine.LoadPrefab(path);
		}

		/// <summary>
		/// Returns an operation that is already done; Unity's unload runs asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public class AudioSource : Behaviour
	{
		bool bPlaying;
		float fStartTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying
		{
			get { return bPlaying && clip != null && (loop || Time.time - fStartTime < clip.length); }
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			bPlaying = true;
			fStartTime = Time.time;
			Engine.Print("sound", clip.name);
		}

		public void Stop()
		{
			bPlaying = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		/// <summary>
		/// Returns its argument unchanged; Unity's camera projects the screen point into the world.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	// Reads file:// addresses from disk; any other address gives an error (no network here).
	public class WWW : IDisposable
	{
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public WWW(string url)
		{
			// Done as soon as it is constructed; Unity's WWW completes over later frames, so a
			// caller's wait on isDone returns at once here.
			isDone = true;
			const string strScheme = "file://";
			if (url.StartsWith(strScheme) && File.Exists(url.Substring(strScheme.Length)))
			{
				bytes = File.ReadAllBytes(url.Substring(strScheme.Length));
			}
			else
			{
				error = "Couldn't open " + url;
				bytes = new byte[0];
			}
		}

		public void Dispose()
		{
		}
	}

	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal bool bDone;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			get { return true; }
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float fSeconds;

		public WaitForSeconds(float seconds)
		{
			fSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}
	}
}

// uGUI: imported once, nothing used; one empty class makes the namespace exist.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
	}
}
