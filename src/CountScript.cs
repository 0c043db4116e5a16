/*
 * Runs a countdown as a stage machine that TriggerFunction starts and FixedUpdate advances. Stage
 * 0 fades in the objects named 3, 2, 1 and Fade. Stage 1 slides 3 up toward y 6.1, stage 2 waits,
 * and stage 3 slides it toward y 9.5 and hands control to MainScript on ScriptObject. Stage 4
 * waits again, and stage 5 fades everything out and hides it. A single time counter runs across
 * the stages, so the 1, 2 and 3 second thresholds count from the fade-in, not from entry to each
 * stage.
 */
using UnityEngine;

[System.Serializable]
public class CountScript : MonoBehaviour {
	
	/// <summary>
	/// Holds the transform of 3 itself, so each Lerp starts from where 3 already is.
	/// </summary>
	public Transform startMarker;
	public Transform endMarker;
	public int Stage;
	public float time;
	public bool Trigger;
	public bool LastBeep;
	// Use this for initialization
	void  Start  (){
		startMarker = GameObject.Find("3").transform;
		Stage = 0;
		Trigger = false;
		LastBeep = true;
	}
	
	void  FixedUpdate  (){
		if (Trigger)
		{
			// Starting from alpha 0, 3 needs 13 steps of 0.08 to pass 1. By then Fade has gained
			// only about 0.39.
			if (GameObject.Find("3").renderer.material.color.a <= 1 && Stage == 0)
			{
				ChangeAlpha("3", 0.08f);
				ChangeAlpha("2", 0.08f);
				ChangeAlpha("1", 0.08f);
				ChangeAlpha("Fade", 0.03f);
			}
			if (GameObject.Find("3").renderer.material.color.a >= 1 && Stage == 0 )
			{
				// The clock starts only once the fade-in is done.
				time += Time.deltaTime;
				if (time >= 1)
				{
					Stage = 1;
					GameObject.Find("ScriptObject").GetComponent<AudioScript>().CountSound();
				}
			}
			if (GameObject.Find("3").transform.position.y <= 6.1f && Stage == 1)
			{
				// The source is 3's own current position, so each step covers a fixed fraction of
				// the remaining distance. This eases in rather than moving linearly, which is why
				// the test below is 6 and not 6.1.
				GameObject.Find("3").transform.position = Vector3.Lerp(startMarker.position, new Vector3(startMarker.position.x, 6.1f, startMarker.position.z), Time.deltaTime * 15);
				if (GameObject.Find("3").transform.position.y >= 6)
				{
					Stage = 2;
					startMarker = GameObject.Find("3").transform;	
				}
			}
			if (Stage == 2)
			{
				time += Time.deltaTime;
				// time is still counting from stage 0, so this adds about one more second after
				// stage 1 ends.
				if (time >= 2)
				{
					Stage = 3;
					GameObject.Find("ScriptObject").GetComponent<AudioScript>().CountSound();
				}
			}		
			if (GameObject.Find("3").transform.position.y <= 9.5f && Stage == 3 && time >= 2)
			{
				GameObject.Find("3").transform.position = Vector3.Lerp(startMarker.position, new Vector3(startMarker.position.x, 9.5f, startMarker.position.z), Time.deltaTime * 15);
				if (GameObject.Find("3").transform.position.y >= 9.4f)
				{
					Stage = 4;
					startMarker = GameObject.Find("3").transform;	
					// This runs once, because Stage moves to 4 in the same step.
					GameObject.Find("ScriptObject").GetComponent<MainScript>().CurrentHit = 1;
					GameObject.Find("ScriptObject").GetComponent<MainScript>().CurrentNumber = 0;
					GameObject.Find("ScriptObject").GetComponent<MainScript>().StartCoroutine(GameObject.Find("ScriptObject").GetComponent<MainScript>().ScaleSp());
					GameObject.Find("ScriptObject").GetComponent<MainScript>().StartCoroutine(GameObject.Find("ScriptObject").GetComponent<MainScript>().ShowNavNumbers());
					GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveDone = true;
					GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveNumberBuffer();
				}
			}
			if (Stage == 4)
			{
				time += Time.deltaTime;
				if (time >= 3)
				Stage = 5;
			}
			// GameOver is cleared on every fade-out step, not once.
			if (GameObject.Find("3").renderer.material.color.a >= 0 && Stage == 5)
			{
				if (LastBeep)
				{
					GameObject.Find("ScriptObject").GetComponent<AudioScript>().LastBeepSound();
					LastBeep = false;
				}
				ChangeAlpha("3", -0.1f);
				ChangeAlpha("2", -0.1f);
				ChangeAlpha("1", -0.1f);
				ChangeAlpha("Fade", -0.1f);
				GameObject.Find("ScriptObject").GetComponent<MainScript>().GameOver = false;
			}
			// Fade is reset to exactly 0 because the steps of 0.1 leave it below zero. Clearing
			// Trigger stops all further updates until the next TriggerFunction.
			if (GameObject.Find("3").renderer.material.color.a <= 0 && Stage == 5)
			{
				GameObject.Find("1").renderer.enabled = false;
				GameObject.Find("2").renderer.enabled = false;
				GameObject.Find("3").renderer.enabled = false;
				GameObject.Find("Mask box 3").renderer.enabled = false;
				GameObject.Find("Mask box 4").renderer.enabled = false;
				SetAlpha("Fade", 0);
				GameObject.Find("Fade").renderer.enabled = false;
				Trigger = false;
			}
		}
	}
	
	/// <summary>
	/// Resets the stage, the clock and the last beep so the sequence can run again. Alpha and
	/// position are left as they are.
	/// </summary>
	public void  TriggerFunction  (){
		
		GameObject.Find("ScriptObject").GetComponent<AudioScript>().CountSound();
		Stage = 0;
		time = 0;
		Trigger = true;
		LastBeep = true;
			
	}
	
	/// <summary>
	/// Material color is a struct, so the alpha is edited in a copy and written back.
	/// </summary>
	void  ChangeAlpha  ( string objectName, float amount  ){
		Color color = GameObject.Find(objectName).renderer.material.color;
		color.a += amount;
		GameObject.Find(objectName).renderer.material.color = color;
	}
	
	void  SetAlpha  ( string objectName, float alpha  ){
		Color color = GameObject.Find(objectName).renderer.material.color;
		color.a = alpha;
		GameObject.Find(objectName).renderer.material.color = color;
	}
}
