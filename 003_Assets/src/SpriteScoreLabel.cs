using UnityEngine;


/// <summary>
/// Sprite score label.
/// </summary>
public class SpriteScoreLabel : MonoBehaviour 
{
	private int _score;
	
	/// <summary>
	/// A represents a GameObject with SpriteDigit and Color Components used to display Sprites for scores.
	/// </summary>
	private System.Collections.ArrayList _sprites;
	
	
	public int Score
	{
		set 
		{
			// Setting the same score skips redrawing.
			if (_score == value) return;
			
			_score = value;
			HandleSprites();
		}
		
		get { return _score; }
	}	
	
	void Start()
	{
		// Adds 50 points every second, starting after one second.
		InvokeRepeating("AddPoint",1f,1f);
	}
	
	void AddPoint()
	{
		Score+= 50;
	}
	
	private void HandleSprites()
	{
		// Mathf.Min(1, score / 10) is 0 below 10 and 1 from 10 up.
		int sprite0 = Mathf.Min(10/10,_score/10);
	}
}
