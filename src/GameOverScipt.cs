/*
 * Slides the two objects GO1 and GO2 into view and later out again. TriggerFunction makes them
 * opaque and starts stage 0, which moves each one toward its resting spot near x 8. Once GO1
 * passes below x 8.1, stage 1 waits until two seconds after the trigger, then sends GO1 toward x 2
 * and GO2 toward x 13. Reset stops the motion, moves them back to x 13 and 3, and hides them.
 */
using UnityEngine;

[System.Serializable]
public class GameOverScipt : MonoBehaviour {
	
	public int Stage;
	public float time;
	public bool Trigger;
	public Transform startMarker;
	public Transform startMarker2;
	public Transform endMarker;
	// Use this for initialization
	void  Start  (){
		startMarker = GameObject.Find("GO1").transform;
		startMarker2 = GameObject.Find("GO2").transform;
		Stage = 0;
		Trigger = false;
		SetAlpha("GO1", 0);
		SetAlpha("GO2", 0);
	}
	
	void  FixedUpdate  (){
		
		if (Trigger)
		{
			
			time += Time.deltaTime;
			
			if (Stage == 0)
			{
				// The start markers are the objects' own transforms, so each step covers a fifth
				// of the remaining distance. From x 13, GO1 takes 18 steps to pass below 8.1.
				GameObject.Find("GO1").transform.position = Vector3.Lerp(startMarker.position, new Vector3(8.0f, 1.5f, 2.5f), 0.2f);   
				GameObject.Find("GO2").transform.position = Vector3.Lerp(startMarker2.position, new Vector3(8.2f, 1.0f, 2.5f), 0.2f);   
				if (GameObject.Find("GO1").transform.position.x < 8.1f)
	      		{
					Stage = 1;
					startMarker = GameObject.Find("GO1").transform;	
					startMarker2 = GameObject.Find("GO2").transform;	
				}  
			} 
			// Stage 1 never advances, so the objects keep moving for as long as Trigger is set.
			if (Stage == 1 && time > 2)
			{
				GameObject.Find("GO1").transform.position = Vector3.Lerp(startMarker.position, new Vector3(2.0f, 1.5f, 2.5f), 0.2f);   
				GameObject.Find("GO2").transform.position = Vector3.Lerp(startMarker2.position, new Vector3(13.0f, 1.0f, 2.5f), 0.2f);   
			} 
		}
	}
	
	public void  TriggerFunction  (){
		SetAlpha("GO1", 1);
		SetAlpha("GO2", 1);
		Stage = 0;
		time = 0;
		Trigger = true;		
	}
	
	public void  Reset  (){
		
		Trigger = false;
		SetPositionX("GO1", 13);
		SetPositionX("GO2", 3);
		startMarker = GameObject.Find("GO1").transform;
		startMarker2 = GameObject.Find("GO2").transform;
		SetAlpha("GO1", 0);
		SetAlpha("GO2", 0);
	}
	
	void  SetAlpha  ( string objectName, float alpha  ){
		Color color = GameObject.Find(objectName).renderer.material.color;
		color.a = alpha;
		GameObject.Find(objectName).renderer.material.color = color;
	}
	
	void  SetPositionX  ( string objectName, float x  ){
		Vector3 position = GameObject.Find(objectName).transform.position;
		position.x = x;
		GameObject.Find(objectName).transform.position = position;
	}
}
