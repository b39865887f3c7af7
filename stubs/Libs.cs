// Stand-in for the HMI runtime that loads the screen logic (not the runtime itself): its function library, with
// the users of users.txt beside the build and the event log on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Graphics.Objects.ScriptObjects;
using Kernel.Viewer;

namespace PHIFunctionLibrary.Libs {
	public static class SVSecurity {
		/// <summary>Each line of users.txt as user, password, profile.</summary>
		private static IEnumerable<string[]> Users() {
			return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"))
				.Where(line => line.Trim() != "").Select(line => line.Split(';'));
		}

		private static string[] Find(string user) {
			return Users().FirstOrDefault(fields => fields[0] == user);
		}

		public static List<string> AllUsers() {
			return Users().Select(fields => fields[0]).ToList();
		}

		/// <summary>The user's profile, empty for an unknown user.</summary>
		public static string GetUserProfile(string user) {
			string[] fields = Find(user);
			return fields == null ? "" : fields[2];
		}

		/// <summary>0 when the password is right (the user becomes CURRENTUSER), 1 when no such user, 2 when the password is wrong.</summary>
		public static int Login(string user, string password) {
			string[] fields = Find(user);
			if (fields == null)
				return 1;
			if (fields[1] != password)
				return 2;
			ViewerTagManager.GetTagProperty("CURRENTUSER;0", true).Value = user;
			return 0;
		}
	}

	public static class SVEvent {
		public static void Send(string category, string message) {
			Console.WriteLine("Event [" + category + "] " + message);
		}
	}

	public static class SVApplications {
		public static void Output(string text) {
			Console.WriteLine(text);
		}

		public static void Sleep(int ms) {
			Thread.Sleep(ms);
		}
	}

	public static class SVGraphics {
		/// <summary>The open screens by name, each with its window.</summary>
		public static readonly Dictionary<string, IGWindow> Screens = new Dictionary<string, IGWindow>();

		/// <summary>Closes the screen's window; a screen that is not open is left as it is.</summary>
		public static void Close(string screen) {
			IGWindow window;
			if (Screens.TryGetValue(screen, out window)) {
				window.Close();
				Screens.Remove(screen);
			}
		}
	}
}
