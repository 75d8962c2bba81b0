/*
 * Shows a single digit by swapping the SpriteRenderer's sprite to digitsSprites at that index.
 */
using UnityEngine;


/// <summary>
/// Sprite digit.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteDigit : MonoBehaviour 
{
	/// <summary>
	/// The digits sprites.
	/// </summary>
	public Sprite[] digitsSprites;
	
	private int _digit = 0;	
	private SpriteRenderer _spriteRenderer;
		
	public int Digit
	{
		get { return _digit; }
		set 
		{
			if (_digit == value) return;
			// Only values below the sprite count are applied. Setting the current value, including
			// the initial 0, changes nothing.
			if (digitsSprites.Length > value)
			{
				_digit = value;
				_spriteRenderer.sprite = digitsSprites[_digit];	
			}
		}
	}
	
	void Awake()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}
}
