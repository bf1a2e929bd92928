/*
 * A singleton that persists across scenes, plays one-shot sound effects and switches background
 * music on and off. Both preferences are stored in PlayerPrefs under "Sound" and "Music". Awake
 * keeps the first instance and destroys later duplicates, sets both keys to 1 on first run, and
 * loads the two flags. Each Make...Sound method goes through MakeSound or MakeNormalSound, which
 * skip playback when sound is off; PlayAudioClip then creates a temporary AudioSource object that
 * removes itself after the clip's length. Music is switched by enabling or disabling this object's
 * own AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	public AudioClip hit1;
	public AudioClip hit2;
	public AudioClip hit3;
	public AudioClip miss;
	public AudioClip lighting;
	public AudioClip coin;
	public AudioClip skillSound;
	public AudioClip click;
	public AudioClip katun;
	public AudioClip fire;
	public AudioClip susanooAttack;
	public AudioClip hoithien;
	public AudioClip teleport;
	public AudioClip nejiPushSkill;
	public AudioClip blast;
	public AudioClip kame;
	public AudioClip unlock;
	public AudioClip switchSound;
	public AudioClip heal;
	public AudioClip sword;
	public AudioClip deidara;
	public AudioClip jutsuSound;
	public AudioClip explosion;
	public AudioClip shadowClone;
	public AudioClip smallBlast;
	public AudioClip teleport2;
	public AudioClip kakashiSharingan;
	public AudioClip diabaySound;
	public AudioClip auraSound;
	public AudioClip lightingCharge;

	//check sound on/off
	public bool isSoundEnable;
	public bool isMusicEnable;
		

	void Awake(){
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else if (this != Instance) {
			// Destroy takes effect only at the end of the frame, so the PlayerPrefs reading below
			// still runs on the duplicate.
			Destroy (this.gameObject);
		}
		//save sound info
		if (!PlayerPrefs.HasKey ("Sound")) {
			// Only "Sound" is checked, so both keys are set together on first run.
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.Save();
		}
		// Any stored value other than 1 counts as off.
		isSoundEnable =(PlayerPrefs.GetInt ("Sound")==1)?true:false;
		isMusicEnable =(PlayerPrefs.GetInt ("Music")==1)?true:false;
		if (!isMusicEnable) {
			StopMusic ();
		}
	}

	public void StopMusic(){
		this.GetComponent<AudioSource> ().enabled=false;
	}

	public void PlayMusic(){
		if (isMusicEnable) {
			// Does nothing while music is disabled, so calling PlayMusic cannot override the saved
			// preference.
			this.GetComponent<AudioSource> ().enabled=true;
		}
	}
	
	#region make sound functions
	//player normal attack
	public void MakeThrowSound() {
		MakeSound(miss, 1.0F);
	}
	public void MakeHit1Sound() {
		MakeSound(hit1, 1.0F);
	}
	public void MakeHit2Sound() {
		// hit2 plays at 60% volume, while the other hits play at full volume.
		MakeSound(hit2, 0.6F);
	}
	public void MakeHit3Sound() {
		MakeSound(hit3, 1.0F);
	}
	
	//enemy normal attack
	public void MakeMissSound() {
		MakeNormalSound(miss);
	}
	
	//skill sound
	public void MakeExplosionSound(){
		MakeNormalSound(explosion);
	}
	public void MakeSmallBlastSound(){
		MakeNormalSound(smallBlast);
	}
	public void MakeShadowCloneSound(){
		MakeNormalSound(shadowClone);
	}
	public void MakeLightingSound() {
		MakeNormalSound(lighting);
	}
	public void MakeKatunSound() {
		MakeNormalSound(katun);
	}
	public void MakeFireSound() {
		MakeNormalSound(fire);
	}
	public void MakeHoiThienSound() {
		MakeNormalSound(hoithien);
	}
	public void MakeTeleportSound() {
		MakeNormalSound(teleport);
	}
	public void MakeCoinSound() {
		MakeNormalSound(coin);
	}
	public void MakeSkillSound() {
		MakeNormalSound (skillSound);
	}
	public void MakeSusanooAttackSound() {
		MakeNormalSound (susanooAttack);
	}
	public void MakeNejiPushSkillSound() {
		MakeNormalSound (nejiPushSkill);
	}
	public void MakeBlastSound() {
		MakeNormalSound (blast);
	}
	public void MakeKameSound() {
		MakeNormalSound (kame);
	}
	public void MakeSwordSound() {
		MakeNormalSound (sword);
	}
	public void MakeClickSound(){
		MakeNormalSound (click);
	}
	public void MakeSwitchSound(){
		MakeNormalSound (switchSound);
	}
	public void MakeLightingCharge(){
		MakeNormalSound(lightingCharge);
	}
	
	//unlock sound
	public void MakeUnlockSound() {
		MakeNormalSound (unlock);
	}

	//heal sound
	public void MakeHealSound() {
		MakeNormalSound (heal);
	}

	//deidara sound
	public void MakeDeidaraSound() {
		MakeNormalSound (deidara);
	}

	//diabay sound
	public void MakeDiaBaySound() {
		MakeNormalSound (diabaySound);
	}

	//aura sound
	public void MakeAuraSound() {
		MakeNormalSound (auraSound);
	}


	//random
	public void MakeRandomHitSound(){
		// Integer Random.Range excludes the upper bound, so randSelector is 1, 2 or 3 and one case
		// always matches.
		int randSelector=Random.Range(1,4);
		switch (randSelector) {
		case 1:
			MakeHit1Sound();
			break;
		case 2:
			MakeHit2Sound();
			break;
		case 3:
			MakeHit3Sound();
			break;
		}
	}
	
	public void MakeJutsuSound() {
		MakeNormalSound(jutsuSound);
	}
	
	public void MakeTeleport2Sound() {
		MakeNormalSound (teleport2);
	}

	public void MakeKakashiSharinganSound() {
		MakeNormalSound (kakashiSharingan);
	}
	
	
	private void MakeSound(AudioClip originalClip, float volume) { 
		// As it is not 3D audio clip, position doesn't matter.
		if (isSoundEnable) {
			// Plays at this object's position, whereas MakeNormalSound uses the world origin.
			PlayAudioClip(originalClip, transform.position, volume);
		}

	}
	
	private void MakeNormalSound(AudioClip originalClip) {
		if (isSoundEnable) {
			PlayAudioClip(originalClip, Vector3.zero, 1.0F);
		}
	}
	#endregion
	
	#region Music and sound on off functions
	//music sound on off functions
	public void OnOffMusic(){
		isMusicEnable=!isMusicEnable;
		if (!isMusicEnable) {
			StopMusic ();
		}else{
			PlayMusic();
		}
		//save sound info
		SaveSoundInfo ();
	}

	public void TurnOnMusic(){
		isMusicEnable = true;
		PlayMusic ();
		SaveSoundInfo ();
	}

	public void TurnOffMusic(){
		isMusicEnable = false;
		StopMusic ();
		SaveSoundInfo ();
	}
	

	public void OnOffSound(){
		isSoundEnable=!isSoundEnable;
		//save sound info
		SaveSoundInfo ();
	}

	public void TurnOnSound(){
		isSoundEnable = true;
		//save sound info
		SaveSoundInfo ();
	}
	
	public void TurnOffSound(){
		isSoundEnable= false;
		//save sound info
		SaveSoundInfo ();
	}
	#endregion

	#region Play Clip
	//create dynamic sound 
	AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("One shot audio"); 
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>(); 
		source.clip = clip; 
		source.volume=volume;
		source.Play(); 
		// The delay of clip.length lets the clip finish playing before its object is removed.
		Destroy(go, clip.length);
		// Lets a sound that is still playing carry on across a scene load.
		DontDestroyOnLoad (go);
		return source;
	}
	#endregion

	#region Save Sound
	//save sound
	public void SaveSoundInfo(){
		// Writes each flag as 1 or 0; OnApplicationQuit calls this again when the app exits.
		PlayerPrefs.SetInt ("Sound", isSoundEnable?1:0);
		PlayerPrefs.SetInt ("Music", isMusicEnable?1:0);
	}

	void OnApplicationQuit(){
		SaveSoundInfo ();

	}
	#endregion
}
