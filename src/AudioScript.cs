/*
 * Holds one clip per game event and plays it through this object's audio source with PlayOneShot,
 * which lets sounds overlap instead of cutting each other off. Other scripts find the object named
 * ScriptObject and call the method for the event they need.
 */
using UnityEngine;

[System.Serializable]
public class AudioScript : MonoBehaviour {

	/// <summary>
	/// Clips are assigned in the Inspector, one per method below.
	/// </summary>
	public AudioClip DigitalAudio;
	public AudioClip DigitalFullAudio;
	public AudioClip LogoAudio;
	public AudioClip FinishAudio;
	public AudioClip LastBeepAudio;
	public AudioClip ErrorAudio;
	public AudioClip RotateAudio;
	public AudioClip RotateFastAudio;
	public AudioClip HintAudio;
	public AudioClip SortAudio;
	public AudioClip CountAudio;
	public AudioClip KeyboardAudio;
	public AudioClip GameOverAudio;
	public AudioClip TimesupAudio;
	// Use this for initialization
	void  Start  (){
	
	}
	
	// Update is called once per frame
	void  Update  (){
	
	}
	
	public void  SortSound  (){
		// audio is the legacy shortcut to the AudioSource on this same object, so that object
		// needs one for any of these methods to play.
		audio.PlayOneShot(SortAudio);
		
	}
	
	public void  DigitalSound  (){
		audio.PlayOneShot(DigitalAudio);
		
	}

	
	public void  DigitalSoundFull  (){
		audio.PlayOneShot(DigitalFullAudio);
		
	}
	
	
	
	public void  LogoSound  (){
		audio.PlayOneShot(LogoAudio);
		
	}
	
	
	
	public void  FinishSound  (){
		audio.PlayOneShot(FinishAudio);
		
	}
	
	/// <summary>
	/// The countdown plays this once, as it starts fading out.
	/// </summary>
	public void  LastBeepSound  (){
		audio.PlayOneShot(LastBeepAudio);
		
	}
	
	
	public void  ErrorSound  (){
		audio.PlayOneShot(ErrorAudio);
		
	}
	
	public void  RotateSound  (){
		audio.PlayOneShot(RotateAudio);
		
	}
	
	public void  RotateFastSound  (){
		audio.PlayOneShot(RotateFastAudio);
		
	}
	public void  CountSound  (){
		audio.PlayOneShot(CountAudio);
		
	}
	
	public void  KeyboardSound  (){
		audio.PlayOneShot(KeyboardAudio);
		
	}
	
	
	public void  GameOverSound  (){
		audio.PlayOneShot(GameOverAudio);
		
	}
	
	public void  HintSound  (){
		audio.PlayOneShot(HintAudio);
		
	}
	public void  TimesupSound  (){
		audio.PlayOneShot(TimesupAudio);
		
	}
}
