using System;
using UnityEngine;

/// <summary>
/// Plays named sprite clips on this object's SpriteRenderer. Frames advance in LateUpdate on scaled
/// time, so subclasses keep Update for themselves and a paused game holds the frame.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimator : MonoBehaviour
{
	[Serializable]
	public class Clip
	{
		public string name;
		public Sprite[] frames;
		public float framesPerSecond = 12;
	}

	public Clip[] clips;

	protected SpriteRenderer spriteRenderer;

	private Clip currentClip;
	private bool loop;
	private bool playing;
	private float clipTime;

	protected virtual void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Starts the clip from its first frame. A looping clip repeats; any other stops on its last
	/// frame. An unknown name stops the animator.
	/// </summary>
	public void Play(string clipName, bool loop = true)
	{
		currentClip = FindClip(clipName);
		this.loop = loop;
		clipTime = 0;
		playing = currentClip != null;

		if (playing)
		{
			ShowFrame(0);
		}
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying(string clipName)
	{
		return playing && currentClip.name == clipName;
	}

	protected virtual void LateUpdate()
	{
		if (!playing)
		{
			return;
		}

		clipTime += Time.deltaTime;
		int frame = Mathf.FloorToInt(clipTime * currentClip.framesPerSecond);
		int frameCount = currentClip.frames.Length;

		if (frame >= frameCount)
		{
			if (loop)
			{
				frame %= frameCount;
			}
			else
			{
				frame = frameCount - 1;
				playing = false;
			}
		}

		ShowFrame(frame);
	}

	private Clip FindClip(string clipName)
	{
		if (clips != null)
		{
			for (int i = 0; i < clips.Length; i++)
			{
				if (clips[i].name == clipName && clips[i].frames != null && clips[i].frames.Length > 0)
				{
					return clips[i];
				}
			}
		}
		return null;
	}

	private void ShowFrame(int frame)
	{
		// Subclasses that hide Awake without calling it still get the renderer here.
		if (spriteRenderer == null)
		{
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
		spriteRenderer.sprite = currentClip.frames[frame];
	}
}
