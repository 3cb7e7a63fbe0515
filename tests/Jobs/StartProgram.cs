using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Jobs;

/// <summary>
/// Plays a command script through the start program, each run its own process with its own data
/// folder, and reads back what it printed.
/// </summary>
public static class StartProgram {
	/// <summary>A first start's cookie dialog takes all input until it is accepted.</summary>
	public const string Accept = "wait 0.5; click CookieAcceptButton; ";

	static readonly string root = FindRoot();

	/// <summary>
	/// Commands are separated by ';'. env holds NAME=VALUE settings on top of the defaults.
	/// </summary>
	public static string Run(string commands, int seed = 1, string data = null, params string[] env) {
		ProcessStartInfo psi = new ProcessStartInfo(Dotnet());
		psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Start.dll"));
		psi.ArgumentList.Add("--seed");
		psi.ArgumentList.Add(seed.ToString(CultureInfo.InvariantCulture));
		psi.RedirectStandardInput = true;
		psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.StandardInputEncoding = new UTF8Encoding(false);
		psi.StandardOutputEncoding = Encoding.UTF8;
		psi.Environment.Remove("LC_ALL");
		psi.Environment.Remove("LC_MESSAGES");
		psi.Environment.Remove("STANDIN_OFFLINE");
		string own = null == data ? Directory.CreateTempSubdirectory("job-").FullName : null;
		psi.Environment["STANDIN_DATA_DIR"] = data ?? own;
		psi.Environment["STANDIN_WWW_ROOT"] = Path.Combine(root, "stubs", "server");
		psi.Environment["LANG"] = "C.UTF-8";
		foreach (string e in env) {
			psi.Environment[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
		}
		using Process p = Process.Start(psi);
		Task<string> output = p.StandardOutput.ReadToEndAsync();
		Task<string> errors = p.StandardError.ReadToEndAsync();
		try {
			foreach (string c in commands.Split(';')) {
				string line = c.Trim();
				if (0 < line.Length) {
					p.StandardInput.WriteLine(line);
				}
			}
			p.StandardInput.Close();
		} catch (IOException) {
			// The game quit before the script ended.
		}
		if (!p.WaitForExit(180000)) {
			p.Kill(true);
			Assert.Fail("the start program did not end:\n" + output.Result);
		}
		if (null != own) {
			Directory.Delete(own, true);
		}
		Assert.True(0 == p.ExitCode && "" == errors.Result, errors.Result + "\n" + output.Result);
		return output.Result;
	}

	/// <summary>The screens printed by each "show", in order.</summary>
	public static List<string> Shows(string output) {
		List<string> shows = new List<string>();
		StringBuilder sb = null;
		foreach (string line in output.Split('\n')) {
			if (line.StartsWith("> ")) {
				if (null != sb) {
					shows.Add(sb.ToString());
				}
				sb = "> show" == line.TrimEnd() ? new StringBuilder() : null;
			} else if (null != sb) {
				sb.Append(line).Append('\n');
			}
		}
		if (null != sb) {
			shows.Add(sb.ToString());
		}
		return shows;
	}

	/// <summary>The number that the pattern's group captures, e.g. Int(show, @"gems (\d+)").</summary>
	public static int Int(string text, string pattern) {
		Match m = Regex.Match(text, pattern);
		Assert.True(m.Success, pattern + " not in:\n" + text);
		return int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	public static int Count(string text, string part) {
		int n = 0;
		for (int i = text.IndexOf(part, StringComparison.Ordinal); 0 <= i; i = text.IndexOf(part, i + 1, StringComparison.Ordinal)) {
			n++;
		}
		return n;
	}

	/// <summary>The commands repeated n times.</summary>
	public static string Times(int n, string commands) {
		return new StringBuilder().Insert(0, commands + "; ", n).ToString();
	}

	static string Dotnet() {
		string host = Environment.ProcessPath;
		return null != host && "dotnet" == Path.GetFileNameWithoutExtension(host) ? host : "dotnet";
	}

	static string FindRoot() {
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln"))) {
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		}
		return dir;
	}
}

/// <summary>A job test: the data folders it made for several starts go when it ends.</summary>
public abstract class JobTest : IDisposable {
	readonly List<string> folders = new List<string>();

	protected string NewData() {
		folders.Add(Directory.CreateTempSubdirectory("job-").FullName);
		return folders[folders.Count - 1];
	}

	public void Dispose() {
		foreach (string folder in folders) {
			Directory.Delete(folder, true);
		}
	}
}
