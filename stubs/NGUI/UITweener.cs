// Stands in for NGUI's UITweener: once played, advances by Time.deltaTime over duration (after delay), then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float mFactor;
	private float mWait;
	private int mDirection;
	private int mLastDirection = 1;

	public void ResetToBeginning()
	{
		mFactor = mLastDirection < 0 ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	public void PlayForward()
	{
		Play(1);
	}

	public void PlayReverse()
	{
		Play(-1);
	}

	private void Play(int direction)
	{
		mDirection = mLastDirection = direction;
		mWait = delay;
		enabled = true;
	}

	void Update()
	{
		if (mDirection == 0) return;
		float dt = Time.deltaTime;
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
		}
		// This stub is linear and runs once. NGUI also shapes the factor with its animation curve
		// and can loop or ping-pong.
		mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
		bool done = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (done) mFactor = mDirection > 0 ? 1f : 0f;
		OnUpdate(mFactor, done);
		if (!done) return;
		mDirection = 0;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
