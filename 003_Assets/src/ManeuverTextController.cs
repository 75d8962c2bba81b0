/*
 * Holds a maneuver's name and points for an on-screen label, formatted as the name followed by a
 * space, a plus sign and the points, such as "Highest Jump +50". ChangePoint and ChangeManeuver
 * rewrite the label on the stored text object. CancelManeuver flashes the label red and then fades
 * it out. FinishManeuver fades it out and then destroys the object.
 */
using UnityEngine;

public class ManeuverTextController {

	GameObject _maneuverTextObject;
	string _maneuverText;
	int _maneuverPoint;

	float textSize = 0.35f;
	float textSizeModifiers = 0.25f;
	
	public ManeuverTextController (string maneuver, int point)
	{
		_maneuverText = maneuver;
		_maneuverPoint = point;
		
		string Text = GetText();
	}

	/// <summary>
	/// Returns the points as last set by the constructor or by ChangePoint.
	/// </summary>
	public int ManeuverValue {
		get {
			return _maneuverPoint;
		}
	}
	
	public GameObject gameObject {
		get {
			return _maneuverTextObject;
		}
	}
	
	private string GetText(){
		return _maneuverText+" +"+_maneuverPoint;
	}
	
	public static ManeuverTextController CreateManeuverText (string maneuver, int point)
	{
		return new ManeuverTextController(maneuver, point);
	}
	
	public void ChangePoint(int point){
		_maneuverPoint = point;
		
		string Text = GetText();
		
		TextMeshUtil.SetText(_maneuverTextObject, Text);
	}
	
	public void ChangeManeuver(string maneuver){
		_maneuverText = maneuver;
		
		string Text = GetText();
		
		TextMeshUtil.SetText(_maneuverTextObject, Text);
		
		// Bounce the text a little
		LeanTweenUtil.animateTextMeshSize(_maneuverTextObject, textSize, textSize + 0.05f, 0.5f).setEase(LeanTweenType.easeOutQuad).setRepeat(2).setUseEstimatedTime(true)
				.setLoopPingPong();
	}
	
	public void CancelManeuver(){
		LeanTweenUtil.animateTextMeshColor(_maneuverTextObject, new Vector3(1,1,1), new Vector3(1,0,0), 0.8f).
			setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setRepeat(1).
				setLoopPingPong();
					
		// The fade-out starts after 0.5 s, while the 0.8 s red flash is still running.
		FinishManeuver(0.5f);
	}
	
	public void FinishManeuver(float delay = 1f){
		// Fades alpha to 0 over 1.8 s once the delay has passed, then destroys the text object, so
		// the gameObject property refers to a destroyed object after that.
		LeanTweenUtil.animateTextMeshAlpha(_maneuverTextObject, 0, 1.8f).
			setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setDelay(delay).
				setOnComplete(() => TextMeshUtil.DestroyText(_maneuverTextObject));
	}
	
}
