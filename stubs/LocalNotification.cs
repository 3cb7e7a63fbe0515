// Stand-in for the Android local notification plugin: the schedule is kept in notifications.txt in persistentDataPath; a notification whose time has passed counts as delivered.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LocRetNot.ThirdParty
{
	/// <summary>
	/// One line per notification: id and due time in UTC ticks, separated by a tab.
	/// </summary>
	public static class LocalNotification
	{
		public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor) {
			Debug.Log("LocalNotification: " + id + " in " + delay + " ms: " + title + " | " + message);
			List<string[]> list = Read();
			list.RemoveAll(n => n[0] == id.ToString());
			list.Add(new string[] { id.ToString(), DateTime.UtcNow.AddMilliseconds(delay).Ticks.ToString() });
			Write(list);
		}

		public static void CancelNotification(int id) {
			List<string[]> list = Read();
			list.RemoveAll(n => n[0] == id.ToString() && !IsDelivered(n));
			Write(list);
		}

		/// <summary>
		/// Removes the delivered notifications and returns how many there were.
		/// </summary>
		public static int ClearNotifications() {
			List<string[]> list = Read();
			int count = list.RemoveAll(IsDelivered);
			Write(list);
			return count;
		}

		private static string FileName {
			get { return Path.Combine(Application.persistentDataPath, "notifications.txt"); }
		}

		private static bool IsDelivered(string[] n) {
			return long.Parse(n[1]) <= DateTime.UtcNow.Ticks;
		}

		private static List<string[]> Read() {
			List<string[]> list = new List<string[]>();
			if (File.Exists(FileName)) {
				foreach (string line in File.ReadAllLines(FileName)) {
					if (line.Length > 0) {
						list.Add(line.Split('\t'));
					}
				}
			}
			return list;
		}

		private static void Write(List<string[]> list) {
			List<string> lines = new List<string>();
			foreach (string[] n in list) {
				lines.Add(string.Join("\t", n));
			}
			File.WriteAllLines(FileName, lines);
		}
	}
}
