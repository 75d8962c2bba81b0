/*
 * Treats every TextMesh and Renderer under this object as one label. Awake caches them, and the
 * Text, TextColor, Alpha and SetVisible members write to all cached items. StartTextAnimation and
 * Update reveal a string one character at a time, and Fade tweens Alpha through LeanTween.
 */
using UnityEngine;

using System.Collections.Generic;

public class MultipleTextMeshLabel : MonoBehaviour 
{
	private TextMesh[] _textMeshes;
	private Renderer[] _textRenderers;
	
	private string _text;
	public string Text
	{
		get { return _text; }
		set 
		{
			_text = value;
		
			// Before Awake has cached the meshes, the value is only stored.
			if (_textMeshes == null) return;
		
			for (int i = 0; i < _textMeshes.Length; i++)
			{
				_textMeshes[i].text = _text;
			}
		}
	}
	
	public bool IsVisible { get; private set; }
	private Color _textColor;
	
	public Color TextColor 
	{
		get { return _textColor; }
		set 
		{
			_textColor = value;
			
			for (int i = 0; i < _textMeshes.Length; i++)
			{
				// Meshes whose name contains "shadow" keep their own color.
				if (!_textMeshes[i].name.Contains("shadow"))
				{
					_textMeshes[i].color = _textColor;
				}
			}
		}
	}
	
	private float _alpha;
	public float Alpha
	{
		get {return _alpha; }
		set 
		{
	   	    _alpha = value;
			
			for (int i = 0; i < _textMeshes.Length; i++)
			{
				var color = _textMeshes[i].color;
				
				// Only the alpha channel changes, so shadow and main colors stay distinct.
				_textMeshes[i].color = new Color(color.r, color.g, color.b, _alpha);				
			}
		}
	}
	
	
	void Awake ()
    {
		_textMeshes = GetComponentsInChildren<TextMesh>();	
		_textRenderers = GetComponentsInChildren<Renderer>();
    }
	
	
	public void SetVisible(bool visible)
	{
		IsVisible = visible;
	
		for (int i = 0; i < _textRenderers.Length; i++)
		{
			_textRenderers[i].enabled = visible;
		}
	}
	
	private List<char> _fullText;
	private float _animationTime;
	private float _timeSlice;
	private bool _isAnimating;
	
	public void Update()
	{
		if (_isAnimating) 
		{
			if (_animationTime > 0)
			{
				_animationTime -= Time.deltaTime;
			}
			else
			{			
				// Appends one queued character per time slice. The first appears on the first
				// Update, because the countdown starts at 0.
				Text += _fullText[0];
				
				if (_fullText.Count == 1)
				{
					_isAnimating = false;
				}
				else
				{
					_fullText.RemoveAt(0);
					_animationTime = _timeSlice;
				}	
			}
		}
	}
	
	public void StartTextAnimation(float animationTime, string text)
	{
		// For example, 2 seconds over "abcd" gives a 0.5 second slice per character.
		_timeSlice = animationTime / text.Length;
		_animationTime = 0;
		_fullText = new List<char>();
		
		for (int i = 0; i < text.Length; i++)
		{
			_fullText.Add(text[i]);
		}
		
		_isAnimating = true;
		// Cleared so the appended characters build up from an empty label.
		Text = string.Empty;
	}
	
	public void Fade(float from, float to, float time, float delay = 0f)
	{
		LeanTween.value(gameObject, (float value) =>
        {
		    Alpha = value;
		},
		from,
		to, time).setDelay(delay);
	}
}
