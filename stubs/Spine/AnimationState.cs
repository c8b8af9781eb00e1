// Stands in for the Spine runtime's AnimationState: named animations per track; a non-looping one ends after NonLoopDuration.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public static float NonLoopDuration = 1f;

		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

		// Raised once when a non-looping animation ends; e.Data.Name is that animation's name.
		public event EventDelegate Event;

		private class Entry
		{
			public string name;
			public bool loop;
			public float delay;
		}

		private class Track
		{
			public Entry current;
			public float time;
			public bool ended;
			public List<Entry> queue = new List<Entry>();
		}

		private Dictionary<int, Track> tracks = new Dictionary<int, Track>();

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Track t = new Track();
			t.current = new Entry { name = animationName, loop = loop };
			tracks[trackIndex] = t;
		}

		// Starts after the current animation ends and then delay seconds pass; at once when the track is empty.
		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			Track t;
			if (!tracks.TryGetValue(trackIndex, out t))
			{
				SetAnimation(trackIndex, animationName, loop);
				return;
			}
			t.queue.Add(new Entry { name = animationName, loop = loop, delay = delay });
		}

		// Name of the animation a track shows (a finished one until the next starts), or null.
		public string GetCurrentName(int trackIndex)
		{
			Track t;
			return tracks.TryGetValue(trackIndex, out t) ? t.current.name : null;
		}

		public void Update(float delta)
		{
			foreach (int index in new List<int>(tracks.Keys))
			{
				Track t = tracks[index];
				t.time += delta;
				if (!t.ended && !t.current.loop && t.time >= NonLoopDuration - 0.0001f)
				{
					t.ended = true;
					t.time -= NonLoopDuration;
					if (Event != null) Event(this, index, new Event(new EventData(t.current.name)));
					if (!tracks.ContainsKey(index) || tracks[index] != t) continue;
				}
				if (t.ended && t.queue.Count > 0 && t.time >= t.queue[0].delay - 0.0001f)
				{
					t.time -= t.queue[0].delay;
					t.current = t.queue[0];
					t.queue.RemoveAt(0);
					t.ended = false;
				}
			}
		}
	}
}
