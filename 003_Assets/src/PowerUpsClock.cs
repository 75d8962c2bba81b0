/*
 * Power-up countdown dial built from 8 nested slice sprites. StartClock caches the slices, colors
 * them green and sets the center icon for the power-up. Update then fades out one slice per eighth
 * of the duration, tints the slices from green toward yellow in the first half and from yellow
 * toward red in the second half. After the time runs out, it fades slice 0 alone.
 */
using UnityEngine;

public class PowerUpsClock : MonoBehaviour {

	public Sprite[] powerUpSprites;
	
	private SpriteRenderer[] slicesArray;
	
	private void changeSlicesColor(Color color, bool alpha){
		
		if(alpha){
			for(int i=0;i<slicesArray.Length;i++)
				slicesArray[i].color = new Color(color.r,color.g, color.b, slicesArray[i].color.a);
		}
		else{
			for(int i=0;i<slicesArray.Length;i++)
				slicesArray[i].color = color;
		}
	}
	
	private const int clockSlices = 8;
	private float timeSlice, currentTime, halfTime, colorTime;
	private bool changedColor, started;
	

	public void StartClock(float duration, PowerUpEnum powerup){
		
		timeSlice = duration / clockSlices;
		halfTime = duration / 2f;
		currentTime = duration;
		
		started = true;
		
		if(slicesArray == null){
			slicesArray = new SpriteRenderer[clockSlices];
			
			// Slices are chained, each one being the first child of the previous. The topmost is
			// stored at index 7 and deeper ones at lower indices.
			Transform currentTransform = this.transform.GetChild(0);
		
			int index = clockSlices -1;
			
			while(currentTransform != null) 
	        {
				slicesArray[index] = currentTransform.gameObject.GetComponent<SpriteRenderer>();

				if(currentTransform.childCount > 0) {
	                currentTransform = currentTransform.GetChild(0);
					index--;
				}
	            else currentTransform = null;
	        }
		}
		else{
			for(int i=0;i<slicesArray.Length;i++)
				slicesArray[i].enabled = true;
		}
		
		
		colorTime = 0;
		changedColor = false;
		
		changeSlicesColor(Color.green,false);
		
		// The icon renderer is child 1, and the sprite index is chosen per power-up.
		if(powerup == PowerUpEnum.Doubler)
			this.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = powerUpSprites[1];
		
		if(powerup == PowerUpEnum.DoubleCoin)
			this.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = powerUpSprites[2];
		
		if(powerup == PowerUpEnum.TimeFreeze)
			this.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = powerUpSprites[0];
		
	}
	
	void Update(){
		// After the countdown, only slice 0 keeps losing 2 alpha per second.
		if(!started) 
		{
			Color color = slicesArray[0].color;
			color.a -= 2f * Time.deltaTime;
			slicesArray[0].color = color;
			return;
		}
		
		if(currentTime >= 0){
						
			currentTime -= Time.deltaTime * Time.timeScale;
			
			// For example, duration 8 gives a timeSlice of 1; at currentTime 5.5 slice 6 fades.
			// Slice 0 is never picked here, because the result is at least 1.
			int currentSlice = ((int)(currentTime / timeSlice))+1;
			
			if(currentSlice < clockSlices)
				if(slicesArray[currentSlice].color.a > 0){
					Color color = slicesArray[currentSlice].color;
						
					color.a -= 2f * Time.deltaTime;
					
					slicesArray[currentSlice].color = color;
				
				}
					
			if(currentTime > halfTime)
				changeSlicesColor(Color.Lerp(Color.green,Color.yellow,colorTime),true);
			else if(currentTime <= halfTime && !changedColor){
				changedColor = true;
				colorTime = 0;
			}
			else if(currentTime < halfTime && changedColor){
				changeSlicesColor(Color.Lerp(Color.yellow,Color.red,colorTime),true);
			}
			
			if(colorTime < 1){
				// Advances the lerp so it reaches 1 after halfTime seconds; it is reset to 0 once
				// at the midpoint.
				colorTime += Time.deltaTime / halfTime;
			}
			
			
		}else
			started = false;
		
	}	
}
