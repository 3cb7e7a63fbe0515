// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject; java.util.Locale answers from the process culture, other calls are printed.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly CultureInfo locale;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className.Replace('/', '.');
			if (GetType() == typeof(AndroidJavaObject))
				Print("new " + this.className, args);
		}

		AndroidJavaObject(string className, CultureInfo locale)
		{
			this.className = className;
			this.locale = locale;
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
			if (locale != null && method == "getDisplayLanguage" && typeof(T) == typeof(string))
				return (T)(object)(locale.IsNeutralCulture ? locale : locale.Parent).EnglishName;
			Print(className + "." + method, args);
			// Any other call only prints and returns default(T), where Unity would call into Java.
			return default(T);
		}

		public void CallStatic(string method, params object[] args)
		{
			Print(className + "." + method, args);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			if (IsLocale && method == "getDefault" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className, CultureInfo.CurrentCulture);
			Print(className + "." + method, args);
			return default(T);
		}

		public T GetStatic<T>(string field)
		{
			if (IsLocale && field == "US" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className, CultureInfo.GetCultureInfo("en-US"));
			Console.WriteLine("Android: " + className + "." + field);
			return default(T);
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which releases its reference to the Java object.
		/// </summary>
		public void Dispose()
		{
		}

		static void Print(string what, object[] args)
		{
			Console.WriteLine("Android: " + what + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
