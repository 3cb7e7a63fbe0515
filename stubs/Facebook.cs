// Stand-in for the Facebook SDK: init and login succeed at once, a feed post prints itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult
	{
	}

	public interface IShareResult
	{
	}

	internal class Result : ILoginResult, IShareResult
	{
		private readonly string text;

		internal Result(string text) {
			this.text = text;
		}

		public override string ToString() {
			return text;
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }

		public string UserId { get; private set; }

		internal static void LogIn() {
			CurrentAccessToken = new AccessToken { UserId = "1000000000" };
		}
	}

	public static class FB
	{
		public static bool IsLoggedIn {
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			Debug.Log("Facebook: init");
			onInitComplete();
		}

		/// <summary>
		/// No dialog appears and the permissions are not checked: login always succeeds at once
		/// with a fixed user ID, and the callback never receives a cancel or an error.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			Debug.Log("Facebook: log in with " + string.Join(", ", permissions));
			AccessToken.LogIn();
			callback(new Result("logged in"));
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) {
			Debug.Log("Facebook: feed post to " + toId + ": " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
			callback(new Result("posted"));
		}
	}
}
