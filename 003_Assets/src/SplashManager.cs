/*
 * Splash screen. Awake places five randomly picked cloud sprites along the bottom of the camera
 * view, at viewport x 0.2 to 1.0, and Start loads the GamePlay scene 2 s later.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour
{
	
	public Sprite[] Cloud;
	
	void Awake(){
		for(int i=1;i<=5;i++){
			GameObject cloud	=new GameObject();
			cloud.name		="cloud"+i;
			int RandomCloud		=Random.Range(0,Cloud.Length);
			cloud.AddComponent<SpriteRenderer>().sprite	=Cloud[RandomCloud];
			cloud.transform.position	=Camera.main.ViewportToWorldPoint(new Vector3(0.2f*i,0.0f,1.0f));
		}
	}
	
	void Start()
	{	
		Invoke("startGame",2.0f);
	}
	
	void startGame(){
		Application.LoadLevel("GamePlay");
	}
}
