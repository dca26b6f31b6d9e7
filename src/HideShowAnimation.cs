/*
 * Slides its GameObject with iTween over 4 seconds, either vertically (to y 0 or below the screen)
 * or horizontally (to x 0 or -300).
 */
using UnityEngine;

public class HideShowAnimation : MonoBehaviour {
	

	void Start () {
		
	}

	public void Hide()
	{
		
		// The offset scales with screen height; for example, a 1280-pixel-tall screen gives y =
		// -1280.
		iTween.MoveTo(gameObject,iTween.Hash("y",-640 *(Screen.height/640f),"time",4));
	}

	public void Show()
	{
		
		iTween.MoveTo(gameObject,iTween.Hash("y",0,"time",4));
	}

	public void ShowFromLeft()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",4));
	}

	public void HideFromLeft()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",-300,"time",4));
	}
	

	void Update () {
		
	}
}
