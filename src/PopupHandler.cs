using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupHandler : MonoBehaviour {

	private float lerpTime;

	/// <summary>
	/// Restarts the animation by name, then steps it once per frame.
	/// </summary>
	public void PlayPopUpAnimation(float speed, Vector3 pos, Vector3 startPos,Vector3 endPos, Vector3 scale, Vector3 startScale)
	{
		//scale pop up from zero to 1 to bg sprite is from detail..
		Debug.Log("play animaion...");
		StopCoroutine("_PlayPopUpAnimation");
		StartCoroutine(_PlayPopUpAnimation(speed, pos,startPos, endPos,scale, startScale));
	}

	/// <summary>
	/// pos and scale are recomputed every frame from startPos and startScale. The coroutine stops
	/// when pos equals endPos, which needs lerpTime to reach 1, since Lerp clamps t.
	/// </summary>
	IEnumerator _PlayPopUpAnimation(float speed, Vector3 pos, Vector3 startPos, Vector3 endPos, Vector3 scale, Vector3 startScale)
	{
		lerpTime += Time.deltaTime * speed;

		pos = Vector3.Lerp(startPos, endPos, lerpTime);
		scale = Vector3.Lerp(startScale, Vector3.one, lerpTime);
		Debug.Log("playing animaion...");
		yield return null;

		if (!pos.Equals(endPos))
		{
			StopCoroutine ("_PlayPopUpAnimation");
			StartCoroutine (_PlayPopUpAnimation (speed,pos,startPos,endPos,scale,startScale));
		}
		else {
			StopCoroutine ("_PlayPopUpAnimation");
		}
				
	}
}
