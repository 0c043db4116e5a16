/*
 * Animates one cube through flags that FixedUpdate checks on every physics step. Rotation starts a
 * 90 degree turn about y with a colour flash, and RotateRight turns to a given angle. ScaleDown
 * and ScaleUp ease the scale, while HintAlert and ErrorAlert pulse the colour. Start records the
 * base colour and angle that the effects return to. A left turn adds 0.15 to MainScript's
 * MoveSpeed when it starts and takes it back when it ends.
 */
using UnityEngine;

[System.Serializable]
public class CubeScript : MonoBehaviour {
	
	private float CurrentSpeedColor;
	private float CurrentAngle;
    public Color CubeBaseColor;
	public bool RotateLeftTrigger;
	public bool RotateRightTrigger;
	public bool ScaleDownTrigger;
	public bool ScaleUpTrigger;
	public bool HintAlertTrigger;
	public Vector3 RotateAngle;
	public System.Object DefaultBlue;
	public System.Object DefaultRed;
	public System.Object DefaultGreen;
	public Color AlertColor;
	public Color ErrorColor;
	/// <summary>
	/// t drives the hint pulse and t2 the error pulse. Each counts up from 0 and is reset at the
	/// end of its cycle.
	/// </summary>
	private float t;
	private float t2;
	public bool ErrorAlertTrigger;
	// Use this for initialization
	void  Start  (){
		RotateRightTrigger = false;
		RotateLeftTrigger = false;
		ScaleDownTrigger = false;
		ErrorAlertTrigger = false;
		DefaultBlue = gameObject.renderer.material.color.b;
		DefaultRed = gameObject.renderer.material.color.r;
		DefaultGreen = gameObject.renderer.material.color.g;
		CurrentAngle = gameObject.transform.eulerAngles.y;
		CubeBaseColor = gameObject.renderer.material.color;
		
		
	}
	public void  FixedUpdate  (){
		
		if (RotateLeftTrigger)
		{
			
			
			
			// At most 7 degrees per step, so a 90 degree turn takes 13 steps.
			gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, CurrentAngle + 90, 0), 7);
			
			// For the first half of the turn, green rises 0.08 and blue rises by CurrentSpeedColor
			// each step. From 0, the first six steps reach 42 degrees and add 0.48 green.
			if (CurrentAngle + 90 - gameObject.transform.eulerAngles.y > 45)
			{
				
				Color color = gameObject.renderer.material.color;
				color.g += 0.08f;
				gameObject.renderer.material.color = color;
				color = gameObject.renderer.material.color;
				color.b += CurrentSpeedColor;
				gameObject.renderer.material.color = color;
				
				
				
			}
			else if (CurrentAngle + 90 - gameObject.transform.eulerAngles.y >= 0)
			{
				// In the second half, each channel steps back down but never below the base
				// colour.
				if (gameObject.renderer.material.color.g - 0.08f >= CubeBaseColor.g)
				{
					Color color = gameObject.renderer.material.color;
					color.g -= 0.08f;
					gameObject.renderer.material.color = color;
					
				}
				if (gameObject.renderer.material.color.b - CurrentSpeedColor >= CubeBaseColor.b)
				{
					Color color = gameObject.renderer.material.color;
					color.b -= CurrentSpeedColor;
					gameObject.renderer.material.color = color;
					
				}
			}
			
			// Compared the short way round, since eulerAngles wraps to 0..360 and the fourth turn
			// ends at 0, not 360.
			if (Mathf.DeltaAngle(gameObject.transform.eulerAngles.y, CurrentAngle + 90) <= 0)
			{
				
				RotateLeftTrigger = false;
				// Takes back the 0.15 that Rotation added.
				GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveSpeed = GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveSpeed - 0.15f;
				gameObject.renderer.material.color = CubeBaseColor;
			}
		}
		
		
		if (RotateRightTrigger)
		{
			
			gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(RotateAngle), 7);
			
			// Exact equality, compared the short way round since eulerAngles wraps to 0..360; the
			// rotation snaps to the target only when the reported angle matches precisely.
			if (Mathf.DeltaAngle(gameObject.transform.eulerAngles.y, RotateAngle.y) == 0)
			{
				
				gameObject.transform.localRotation = Quaternion.Euler(RotateAngle);
				gameObject.renderer.material.color = CubeBaseColor;
				RotateRightTrigger = false;
			}
		}
		
		// Shrinks 0.007 per axis per step until x falls below 1. From 1.03, that takes five steps
		// and ends near 0.995.
		if (ScaleDownTrigger)
		{
			if (gameObject.transform.localScale.x >= 1)
			gameObject.transform.localScale = gameObject.transform.localScale - new Vector3(0.007f,0.007f,0.007f);
			else
			ScaleDownTrigger=false;
		}
		
		// Grows until x passes 1.03. From 1.0, that takes five steps and ends near 1.035.
		if (ScaleUpTrigger)
		{
			if (gameObject.transform.localScale.x <= 1.03f)
			gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0.007f,0.007f,0.007f);
			else
			ScaleUpTrigger=false;
		}
		
		if (HintAlertTrigger)
		{
			
			// The sound plays at the start of each pulse cycle, because t returns to 0 at 9.
			if (t == 0)
			GameObject.Find("ScriptObject").GetComponent<AudioScript>().HintSound();
			
			t += Time.deltaTime * 7;
			
			// The colour changes only while MainScript's AlertTime is at least 3. t and the sound
			// keep cycling either way.
			if (GameObject.Find("ScriptObject").GetComponent<MainScript>().AlertTime >= 3)
			{
				if (t<= 1) 
				gameObject.renderer.material.color = Color.Lerp(gameObject.renderer.material.color, AlertColor, t);
				
				if (t >= 1) 
				{
					// Color.Lerp clamps its factor, and t*5 is at least 5 here, so this holds the
					// base colour. It holds from t 1 to t 9, about 1.1 seconds of each roughly 1.3
					// second cycle.
					gameObject.renderer.material.color = Color.Lerp(AlertColor, CubeBaseColor, t*5);
					
					if (t >= 9)
					t = 0;
				}
			}
		}

		if (ErrorAlertTrigger)
		{
			
			// Ramps toward ErrorColor for a quarter second, then holds the base colour. The pulse
			// ends at t2 2, half a second in total.
			t2 += Time.deltaTime * 4;
			
			if (t2<= 1) 
			gameObject.renderer.material.color = Color.Lerp(gameObject.renderer.material.color, ErrorColor, t2);
			
			if (t2 >= 1) 
			{
				gameObject.renderer.material.color = Color.Lerp(ErrorColor, CubeBaseColor, t2*5);
				
				if (t2 >= 2)
				{
					ErrorAlertTrigger = false;
					gameObject.renderer.material.color = CubeBaseColor;
					t2 = 0;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Cancels any hint pulse and clears the colour first. SpeedColor above 0 picks the fast sound
	/// and sets how much blue the flash adds per step.
	/// </summary>
	public void  Rotation  ( float SpeedColor  ){
		
		HintAlertTrigger = false;
		gameObject.renderer.material.color = CubeBaseColor;
		
		if (gameObject.transform.eulerAngles.y == 0)
		{
			// This needs the cube to have at least two children.
			gameObject.transform.GetChild(1).transform.localPosition = new Vector3(0.501f, 0,0);
  			gameObject.transform.GetChild(1).transform.localRotation = Quaternion.Euler(0, 270, 0);
		}
		
		CurrentAngle =  gameObject.transform.eulerAngles.y;
		CurrentSpeedColor = SpeedColor;
				
		if (SpeedColor > 0)
			GameObject.Find("ScriptObject").GetComponent<AudioScript>().RotateFastSound();
		else
			GameObject.Find("ScriptObject").GetComponent<AudioScript>().RotateSound();
		
		
		RotateLeftTrigger = true;
		
		GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveSpeed = GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveSpeed +0.15f;
		
	}
	
	public void  RotateRight  ( Vector3 Angle  ){
			
		// The turn heads for the absolute Angle given. CurrentAngle is stored but is read only by
		// the left turn.
		CurrentAngle = gameObject.transform.eulerAngles.y;
		
		RotateAngle = Angle;
		
		RotateRightTrigger = true;
		
	}
	
	public void  ScaleDown  (){
		
		ScaleDownTrigger = true;
		
	}
	
	public void  ScaleUp  (){
		
		ScaleUpTrigger = true;
		
	}
	
	public void  HintAlert  (){
			
		// Flags the alert on MainScript before the pulse starts.
		GameObject.Find("ScriptObject").GetComponent<MainScript>().AlertFlag = true;
		HintAlertTrigger = true;
		
	}
	
	public void  ErrorAlert  (){
		GameObject.Find("ScriptObject").GetComponent<AudioScript>().ErrorSound();
		// t2 is not reset, so a repeat call mid-pulse carries on from the current point.
		ErrorAlertTrigger = true;
		
	}
}
