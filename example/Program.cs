/*
 * Drives the game from standard input. Main may start a local GameServer, registers and loads the
 * start scene, then loops: it hands each input line to Command or, when none is waiting, steps one
 * paced Frame. A background thread moves console lines into a blocking queue, so the loop never
 * waits on input. Command runs one action and then compares the visible labels with the snapshot
 * kept in labels, printing only the texts that changed. Visible, Labels and Clickables walk the
 * active object trees to build those views, and errors reach standard error through Error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game in real time and reads commands from standard input, one a line: a KeyCode name,
/// "click path", "wait seconds" or "show". After each command it prints the labels whose text changed.
/// </summary>
public static class Program
{
	static readonly Stopwatch clock = Stopwatch.StartNew();
	/// <summary>
	/// Clock time of the previous step; it starts at 0, so the first step covers all time since the
	/// clock started.
	/// </summary>
	static long lastFrame;
	/// <summary>
	/// The text Error printed last, so a message repeated back to back is shown once.
	/// </summary>
	static string lastError;
	/// <summary>
	/// Path-to-text snapshot that Command compares against after each command.
	/// </summary>
	static Dictionary<string, string> labels = new Dictionary<string, string>();

	public static void Main(string[] args)
	{
		Uri url = new Uri(requestFunction.ServerUrl());
		GameServer server = null;
		// A server is started only for a loopback address that nobody answers on; if it fails to
		// start, the failure is reported and the run goes on without it.
		if (url.IsLoopback && !Answers(url))
		{
			try
			{
				server = new GameServer(url.Port);
				server.Start();
			}
			catch (Exception e)
			{
				Error("server: " + e.Message);
				server = null;
			}
		}
		Scenes.RegisterAll();
		SceneManager.LoadScene(Scenes.StartScene);
		// Baseline snapshot, so the first command prints only the labels it changed.
		labels = Labels();

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			// At end of input the queue is marked complete; IsCompleted turns true once the
			// remaining lines are taken, which ends the loop.
			lines.CompleteAdding();
		});
		// A background thread does not keep the process alive after Main returns, even while
		// ReadLine blocks.
		reader.IsBackground = true;
		reader.Start();

		while (!lines.IsCompleted && !Player.QuitRequested)
		{
			string line;
			// Queued commands run before any frame; frames advance only while no input is waiting.
			if (lines.TryTake(out line))
			{
				Command(line.Trim());
			}
			else
			{
				Frame();
			}
		}
		if (server != null)
		{
			server.Stop();
		}
	}

	static bool Answers(Uri url)
	{
		try
		{
			using (TcpClient c = new TcpClient())
			{
				// True only if the connection succeeds within one second; a timeout or a refused
				// connection yields false.
				return c.ConnectAsync(url.Host, url.Port).Wait(1000) && c.Connected;
			}
		}
		catch (Exception)
		{
			return false;
		}
	}

	static void Error(string text)
	{
		if (text != lastError)
		{
			Console.Error.WriteLine(text);
		}
		lastError = text;
	}

	// One frame paced at about 50 per second, stepped by the real time since the last one.
	static void Frame()
	{
		// Sleeps the rest of a 20 ms slot: if the last step was 12 ms ago, it sleeps 8 ms.
		int wait = 20 - (int)(clock.ElapsedMilliseconds - lastFrame);
		if (wait > 0)
		{
			Thread.Sleep(wait);
		}
		long now = clock.ElapsedMilliseconds;
		try
		{
			// The step length is the real elapsed time, so time spent running commands is covered
			// too; an exception in the step is reported and pacing goes on.
			Player.Step((now - lastFrame) / 1000f);
		}
		catch (Exception e)
		{
			Error(e.ToString());
		}
		lastFrame = now;
	}

	static void Command(string line)
	{
		// Blank lines return before the diff, so they print nothing.
		if (line == string.Empty)
		{
			return;
		}
		try
		{
			KeyCode key;
			if (line == "show")
			{
				foreach (KeyValuePair<string, string> l in Labels())
				{
					// Newlines are escaped so each label prints on one line.
					Console.WriteLine(l.Key + " = " + l.Value.Replace("\n", "\\n"));
				}
				foreach (string path in Clickables())
				{
					Console.WriteLine("click " + path);
				}
			}
			else if (line.StartsWith("click "))
			{
				Player.Click(line.Substring(6).Trim());
			}
			else if (line.StartsWith("wait "))
			{
				// Seconds parse with the invariant culture, so "wait 1.5" runs about 1500 ms,
				// roughly 75 paced frames; a bad number throws and is reported through Error.
				long end = clock.ElapsedMilliseconds + (long)(double.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture) * 1000);
				while (clock.ElapsedMilliseconds < end)
				{
					Frame();
				}
			}
			else if (Enum.TryParse(line, out key))
			{
				// Reached when the line parses as a KeyCode; Enum.TryParse is case-sensitive here
				// and also accepts numeric values.
				Player.Tap(key);
			}
			else
			{
				Error("unknown command: " + line);
			}
		}
		catch (Exception e)
		{
			Error(e.Message);
		}
		// Runs after every handled command, including failed ones.
		Dictionary<string, string> now = Labels();
		foreach (KeyValuePair<string, string> l in now)
		{
			string old;
			if (!labels.TryGetValue(l.Key, out old) || old != l.Value)
			{
				Console.WriteLine(l.Key + " = " + l.Value.Replace("\n", "\\n"));
			}
		}
		labels = now;
	}

	// Active objects in every root, with their paths from the root.
	static List<KeyValuePair<string, GameObject>> Visible()
	{
		List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
		// Inactive roots are skipped together with their whole subtrees.
		foreach (GameObject root in new List<GameObject>(Player.Roots))
		{
			if (root.activeSelf)
			{
				Walk(root.transform, root.name, list);
			}
		}
		return list;
	}

	static void Walk(Transform t, string path, List<KeyValuePair<string, GameObject>> list)
	{
		// Depth-first: a node's path comes before its children's, and each child's path is the
		// parent path plus "/name".
		list.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
		foreach (Transform c in t)
		{
			if (c.gameObject.activeSelf)
			{
				Walk(c, path + "/" + c.name, list);
			}
		}
	}

	static Dictionary<string, string> Labels()
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (KeyValuePair<string, GameObject> o in Visible())
		{
			foreach (UILabel l in o.Value.GetComponents<UILabel>())
			{
				// Disabled labels and empty texts are left out of both show and the diff.
				if (l.enabled && !string.IsNullOrEmpty(l.text))
				{
					// Rows cloned from one template share a path: the later ones are numbered.
					string key = o.Key;
					// Duplicates are numbered from 2: three labels at A become A, A [2] and A [3],
					// in walk order.
					for (int n = 2; d.ContainsKey(key); n++)
					{
						key = o.Key + " [" + n + "]";
					}
					d[key] = l.text;
				}
			}
		}
		return d;
	}

	static List<string> Clickables()
	{
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, GameObject> o in Visible())
		{
			// An object counts as clickable when it carries a UIButton or a UIEventListener.
			if (o.Value.GetComponents<UIButton>().Length > 0 || o.Value.GetComponents<UIEventListener>().Length > 0)
			{
				list.Add(o.Key);
			}
		}
		return list;
	}
}
