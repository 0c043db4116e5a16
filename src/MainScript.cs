using System.Collections;
using UnityEngine;

/// <summary>
/// The game's shared state on ScriptObject: the current hit and number and the flags that
/// CountScript, CubeScript and NumbersScript set and read, with the coroutines that start play.
/// </summary>
[System.Serializable]
public class MainScript : MonoBehaviour {
	
	public int CurrentHit;
	public int CurrentNumber;
	public bool MoveDone;
	public bool GameOver;
	public bool AlertFlag;
	public float MoveSpeed;
	public float AlertTime;
	
	// Update is called once per frame
	void  Update  (){
		// CubeScript's hint flash waits for AlertTime to reach 3.
		if (AlertFlag)
		AlertTime += Time.deltaTime;
	}
	
	/// <summary>
	/// Moves the numbers trail one hit on, once the last move is done; MoveNumber sets MoveDone
	/// again.
	/// </summary>
	public void  MoveNumberBuffer  (){
		if (MoveDone)
		{
			MoveDone = false;
			GameObject.Find("ScriptObject").GetComponent<NumbersScript>().MoveNumber(CurrentHit, MoveSpeed);
		}
	}
	
	/// <summary>
	/// Bounces the cubes: each grows, and 0.2 s later each shrinks back.
	/// </summary>
	public IEnumerator  ScaleSp  (){
		for (int i = 1; i <= 3; i++)
		GameObject.Find("Cube" + i).GetComponent<CubeScript>().ScaleUp();
		yield return new WaitForSeconds(0.2f);
		for (int i = 1; i <= 3; i++)
		GameObject.Find("Cube" + i).GetComponent<CubeScript>().ScaleDown();
	}
	
	/// <summary>
	/// Shows the trail's labels nn0 to nn3 one after another, 0.1 s apart.
	/// </summary>
	public IEnumerator  ShowNavNumbers  (){
		for (int i = 0; i <= 3; i++)
		{
			GameObject.Find("nn" + i).renderer.enabled = true;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
