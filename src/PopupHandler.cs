using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupHandler : MonoBehaviour {

	private float lerpTime;
	private Coroutine popUpRoutine;

	/// <summary>
	/// Restarts the animation from the start, then steps it once per frame.
	/// </summary>
	public void PlayPopUpAnimation(float speed, Vector3 pos, Vector3 startPos,Vector3 endPos, Vector3 scale, Vector3 startScale)
	{
		//scale pop up from zero to 1 to bg sprite is from detail..
		Debug.Log("play animaion...");
		lerpTime = 0;
		if (popUpRoutine != null) {
			StopCoroutine (popUpRoutine);
		}
		popUpRoutine = StartCoroutine(_PlayPopUpAnimation(speed, pos,startPos, endPos,scale, startScale));
	}

	/// <summary>
	/// pos and scale are recomputed every frame from startPos and startScale and put on this pop-up.
	/// The coroutine stops once lerpTime reaches 1, where Lerp clamps t and pos is endPos.
	/// </summary>
	IEnumerator _PlayPopUpAnimation(float speed, Vector3 pos, Vector3 startPos, Vector3 endPos, Vector3 scale, Vector3 startScale)
	{
		lerpTime += Time.deltaTime * speed;

		pos = Vector3.Lerp(startPos, endPos, lerpTime);
		scale = Vector3.Lerp(startScale, Vector3.one, lerpTime);
		transform.position = pos;
		transform.localScale = scale;
		Debug.Log("playing animaion...");
		yield return null;

		if (lerpTime < 1)
		{
			StopCoroutine ("_PlayPopUpAnimation");
			popUpRoutine = StartCoroutine (_PlayPopUpAnimation (speed,pos,startPos,endPos,scale,startScale));
		}
		else {
			StopCoroutine ("_PlayPopUpAnimation");
		}
				
	}
}
