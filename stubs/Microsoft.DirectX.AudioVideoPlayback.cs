// Stand-in for Managed DirectX AudioVideoPlayback (Windows-only, not available here): clips that keep
// play state, position and volume but make no sound. Only the members this program calls.
// A clip's length is read from its header when the file is a RIFF/WAVE file (data size / byte
// rate); any other file counts as 1 second long. Once a running clip has reached its length,
// Ending is raised once (from Direct3D's Device.Present, or when State, Playing or
// CurrentPosition is read); the clip then stays Running at its end until it is rewound,
// which plays it again, or stopped.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public enum StateFlags { Stopped = 0, Paused = 1, Running = 2 }

	public class Audio : IDisposable
	{
		static List<Audio> clips = new List<Audio>();

		double length = 1.0;
		double position;
		Stopwatch watch = new Stopwatch();
		StateFlags state = StateFlags.Stopped;
		bool ended;
		bool disposed;
		int volume;

		public event EventHandler Ending;

		public Audio(string fileName)
		{
			if (!File.Exists(fileName)) throw new FileNotFoundException("Audio file not found.", fileName);
			ReadLength(fileName);
			lock (clips) clips.Add(this);
		}

		void ReadLength(string fileName)
		{
			try
			{
				using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
				{
					if (new string(r.ReadChars(4)) != "RIFF") return;
					r.ReadInt32();
					if (new string(r.ReadChars(4)) != "WAVE") return;
					int byte_rate = 0;
					while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
					{
						string id = new string(r.ReadChars(4));
						int size = r.ReadInt32();
						long next = r.BaseStream.Position + size + (size & 1);
						if (id == "fmt ")
						{
							r.ReadInt64();
							byte_rate = r.ReadInt32();
						}
						else if (id == "data" && byte_rate > 0)
						{
							length = (double)size / byte_rate;
							return;
						}
						r.BaseStream.Position = next;
					}
				}
			}
			catch
			{
			}
		}

		// Raises Ending for every running clip that has reached its length.
		internal static void CheckEnding()
		{
			Audio[] all;
			lock (clips) all = clips.ToArray();
			foreach (Audio a in all) a.Check();
		}

		void Check()
		{
			if (state != StateFlags.Running || ended) return;
			if (position + watch.Elapsed.TotalSeconds < length) return;
			ended = true;
			if (Ending != null) Ending(this, EventArgs.Empty);
		}

		public void Play()
		{
			if (state == StateFlags.Running) return;
			state = StateFlags.Running;
			watch.Reset();
			watch.Start();
		}

		public void Pause()
		{
			if (state == StateFlags.Running) position = Now();
			watch.Reset();
			state = StateFlags.Paused;
		}

		public void Stop()
		{
			watch.Reset();
			position = 0;
			ended = false;
			state = StateFlags.Stopped;
		}

		double Now()
		{
			return Math.Min(length, position + watch.Elapsed.TotalSeconds);
		}

		public double CurrentPosition
		{
			get
			{
				Check();
				return Now();
			}
			set
			{
				position = Math.Max(0, Math.Min(length, value));
				ended = false;
				watch.Reset();
				if (state == StateFlags.Running) watch.Start();
			}
		}

		public StateFlags State
		{
			get
			{
				Check();
				return state;
			}
		}

		public bool Playing
		{
			get
			{
				Check();
				return state == StateFlags.Running;
			}
		}

		// Hundredths of a decibel, -10000 (silent) to 0 (full).
		public int Volume
		{
			get { return volume; }
			set { volume = Math.Max(-10000, Math.Min(0, value)); }
		}

		public bool Disposed
		{
			get { return disposed; }
		}

		public void Dispose()
		{
			disposed = true;
			state = StateFlags.Stopped;
			watch.Reset();
			lock (clips) clips.Remove(this);
		}
	}

	// Only named (as DShowPlayer in Program.cs); the program calls none of its members.
	public class Video
	{
	}
}
