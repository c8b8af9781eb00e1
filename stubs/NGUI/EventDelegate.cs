// Stands in for NGUI's EventDelegate: a void() callback kept in the lists widgets run.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
