// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject; java.util.Locale answers from the process culture, other calls are printed.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly string language;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className.Replace('/', '.');
			if (GetType() == typeof(AndroidJavaObject))
				Print("new " + this.className, args);
		}

		AndroidJavaObject(string className, string language)
		{
			this.className = className;
			this.language = language;
		}

		bool IsLocale {
			get { return className == "java.util.Locale"; }
		}

		public void Call(string method, params object[] args)
		{
			Print(className + "." + method, args);
		}

		public T Call<T>(string method, params object[] args)
		{
			if (IsLocale && language != null && method == "getDisplayLanguage" && typeof(T) == typeof(string))
				return (T)(object)EnglishName(language);
			Print(className + "." + method, args);
			return default(T);
		}

		public void CallStatic(string method, params object[] args)
		{
			Print(className + "." + method, args);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			if (IsLocale && method == "getDefault" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className, ProcessLanguage());
			Print(className + "." + method, args);
			return default(T);
		}

		public T GetStatic<T>(string field)
		{
			if (IsLocale && field == "US" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className, "en");
			Console.WriteLine("Android: " + className + "." + field);
			return default(T);
		}

		public void Dispose()
		{
		}

		static void Print(string what, object[] args)
		{
			Console.WriteLine("Android: " + what + "(" + string.Join(", ", args) + ")");
		}

		// The language of the process culture, or of LC_ALL/LANG where the runtime has no cultures.
		static string ProcessLanguage()
		{
			string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
			if (lang != "iv")
				return lang;
			string env = Environment.GetEnvironmentVariable("LC_ALL");
			if (string.IsNullOrEmpty(env))
				env = Environment.GetEnvironmentVariable("LANG");
			if (string.IsNullOrEmpty(env) || env.Length < 2 || env == "C" || env.StartsWith("C.") || env == "POSIX")
				return "en";
			return env.Substring(0, 2).ToLowerInvariant();
		}

		static string EnglishName(string language)
		{
			try
			{
				string name = CultureInfo.GetCultureInfo(language).EnglishName;
				int paren = name.IndexOf(" (");
				if (!name.StartsWith("Invariant"))
					return paren < 0 ? name : name.Substring(0, paren);
			}
			catch (CultureNotFoundException)
			{
			}
			int i = Array.IndexOf(new[] { "de", "fr", "it", "ru", "es" }, language);
			return i < 0 ? "English" : new[] { "German", "French", "Italian", "Russian", "Spanish" }[i];
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
