/*
 * Spawns waves of enemies around the player, one level at a time; Start begins at level 1 with 5
 * enemies. Update counts spawnCooldown down and then spawns one enemy per cooldown until counter
 * reaches the level's count. After that it waits until numberEnemyKilled equals the count before
 * calling NextLevel. Up to level 17, unless random mode is on, enemy types and counts come from
 * WaveEnemyInfo's XML data; later levels use weighted random types and random counts. Enemies
 * report back through KillEnemy and AutoDestroyEnemy, which adjust the kill tally and the spawn
 * counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {
	public Transform[] spawnPoints;
	public GameObject[] enemies;
	private Vector3 spawnPosition;
	private Vector3 originalPosition;
	public float deltaXSpawn;
	private float deltaXOfSkillObject;
	public Transform player;
	public int counter;
	public int numberEnemyKilled;
	private float spawnCooldown;
	private float SPAWN_COOLDOWN=0.5f;
	private float LEVEL_SWITCH_COOLDOWN = 1.5f;

	//speed scale of enemy
	private float normalSpeed=1;
	private float fastSpeed1 = 1.2f;
	private float fastSpeed2 = 1.35f;
	private float fastSpeed3 = 1.5f;
	private float fastSpeed4 = 1.65f;

	//data level
	public WaveEnemyInfo waveEnemyInfo;
	/// <summary>
	/// Set in Awake; each newly awakened Spawner overwrites it.
	/// </summary>
	public static Spawner instance;

	//default enemy manager
	private LevelSpawnDataControler currentLevel;
	void Awake() {
		instance = this; 
		waveEnemyInfo = new WaveEnemyInfo ();	

	}
	// Use this for initialization
	void Start () {
		//default level data
		currentLevel =new LevelSpawnDataControler (1, 5);

		player = PlayerController.Instance.transform;
		
		spawnCooldown=SPAWN_COOLDOWN;
		counter = 0;
		// Spawn height is fixed at -1.1 and depth at the spawner's own z; only x follows the
		// player.
		originalPosition = new Vector3 (this.transform.position.x, -1.1f, this.transform.position.z);
	}

	void Update(){
		if (spawnCooldown > 0) {
			spawnCooldown-=Time.deltaTime;
		}else if(counter<currentLevel.numEnemyInLevel){
			LevelSpawnEnemy();
		}else if (numberEnemyKilled == currentLevel.numEnemyInLevel){
			//next level
			NextLevel();
		}
	}

	public void LevelSpawnEnemy(){
		if (DataScript.Instance.IsEnableRandomMode ()) {
			AutoGenEnemy ();
			spawnCooldown=SPAWN_COOLDOWN;
		} else if (currentLevel.numLevel <= 17) {
			//SpawnSpecialEnemy
			int type = waveEnemyInfo.GetTypeEnemy (currentLevel.numLevel);
			// Type codes above 10 hold two or three candidate types as decimal digits, which
			// ConvertType resolves to one type.
			if (type > 10) {
				type=ConvertType(type);
			}
			GenEnemy (type);
			spawnCooldown = SPAWN_COOLDOWN;
		} else {
			AutoGenEnemy ();
			spawnCooldown=SPAWN_COOLDOWN;
		}
	}


	public void AutoGenEnemy(){
		int type;
		//random type enemy
		float randomValue = Random.value;
		if (currentLevel.numLevel % 2 == 0) {
			// Even levels: 20% type 1, 15% type 9, 25% type 3, 15% type 8, 25% type 5. Odd levels:
			// 25% type 2, 25% type 6, 15% type 7, 10% type 9, 25% type 4.
			if (randomValue < 0.2f) {
				type = 1; //zambie
			} else if (randomValue < 0.35f) {
				type = 9; //spider
			} else if (randomValue < 0.6f) {
				type = 3; //omija
			} else if (randomValue < 0.75f) {
				type = 8; //trung
			} else {
				type=5;
			}
		} else {
			if (randomValue < 0.25f) {
				type = 2; //volka
			} else if (randomValue < 0.5f) {
				type = 6; //kakka
			} else if (randomValue < 0.65f) {
				type = 7; //bom
			} else if (randomValue < 0.75f) {
				type = 9; //spider
			} else {
				type=4;//tobi
			}
		}

		GenEnemy (type);
	}

	public void GenEnemy(int type){
		counter++;
		int spawnPointIndex=Random.Range(0,spawnPoints.Length); 
		// Types 6 and 7 spawn at a random 2.7–3.5 offset from the player instead of at
		// deltaXSpawn.
		if (type != 6&&type!=7) { 
			// Only indices 0 and 1 set a position; any other index reuses the previous
			// spawnPosition.
			if (spawnPointIndex==0) {
				spawnPosition=new Vector3(player.position.x+deltaXSpawn,originalPosition.y,originalPosition.z); 
			}else if(spawnPointIndex==1){
				spawnPosition=new Vector3(player.position.x-deltaXSpawn,originalPosition.y,originalPosition.z);
			}           
			
		} else {//type=6 or type=7
			
			deltaXOfSkillObject = Random.Range(2.7f, 3.5f);
			if (spawnPointIndex==0) {
				spawnPosition=new Vector3(player.position.x+deltaXOfSkillObject,originalPosition.y,originalPosition.z); 
			}else if(spawnPointIndex==1){
				spawnPosition=new Vector3(player.position.x-deltaXOfSkillObject,originalPosition.y,originalPosition.z);
			}          
		}
		// Types are 1-based, so type n uses enemies[n-1].
		GameObject newEnemy = Instantiate (enemies [type - 1], spawnPosition, spawnPoints[spawnPointIndex].localRotation);
		//set side
		newEnemy.SendMessage("SetSide",(spawnPointIndex==0)?"right":"left");
		//set speed
		SetSpeedForEnemy(newEnemy);
	}


	//set speed for enemy
	protected void SetSpeedForEnemy(GameObject newEnemy){
		int numLevel = currentLevel.numLevel;
		// Levels up to 10 get no message and keep normal speed; levels 11–15 run at ×1.2, 16–25 at
		// ×1.35, 26–35 at ×1.5 and above 35 at ×1.65.
		if (10 < numLevel && numLevel <= 15)
		{
			newEnemy.SendMessage ("MulSpeed", fastSpeed1);
		}else if((15<numLevel)&&(numLevel<=25)){
			newEnemy.SendMessage ("MulSpeed", fastSpeed2);
		}else if((25<numLevel)&&(numLevel<=35)){
			newEnemy.SendMessage ("MulSpeed", fastSpeed3);
		}else if(numLevel>35) {
			newEnemy.SendMessage ("MulSpeed", fastSpeed4);

		} 
	}


	IEnumerator SpawnObject(int type, float timeMin, float timeMax) {
		//wait some sec
		float delay = Random.Range (timeMin, timeMax);
		yield return new WaitForSeconds (delay);
		GenEnemy (type);
	}

	public void NextLevel(){
		numberEnemyKilled = 0;
		int nextLevel = currentLevel.numLevel +1;
		//check new level with data level files
		if (nextLevel <= 17) {
			// Up to level 17 the enemy count comes from the XML data, the same bound
			// LevelSpawnEnemy uses.
			currentLevel = new LevelSpawnDataControler (nextLevel, waveEnemyInfo.GetNumEnemyInWave (nextLevel));
		} else {
			currentLevel = new LevelSpawnDataControler (nextLevel, GetNumEnemyRandom(nextLevel));
	
		}
		counter = 0;
		numberEnemyKilled = 0;
		// Pause before the next level's first spawn: 1.5s below level 15, 1.0s below level 30, and
		// 0.8s from level 30 on.
		if (currentLevel.numLevel < 15) {
			spawnCooldown = LEVEL_SWITCH_COOLDOWN;
		} else if (currentLevel.numLevel < 30) {
			spawnCooldown = LEVEL_SWITCH_COOLDOWN -0.5f;
		} else {
			spawnCooldown = LEVEL_SWITCH_COOLDOWN - 0.7f;
		}
		
	}

	public int ConvertType(int type){
		if (type < 100) {
			// Two digits, for example 53: type1 = 5 and type2 = 3, passed as (3, 5). Three digits,
			// for example 742: type1 = 7, type2 = 4 and type3 = 2, passed in reverse order.
			int type1 = type/10;
			int type2 = type-type1*10;
			return currentLevel.GetRandomTypeInTwo(type2,type1,currentLevel.numEnemyInLevel,Random.Range(1, 4));
		} else {
			int type1=type/100;
			int type2=(type-type1*100)/10;
			int type3= type-type1*100-type2*10;
			return currentLevel.GetRandomTypeInThree(type3,type2,type1,currentLevel.numEnemyInLevel,Random.Range(1, 3),Random.Range(2, 4));
		}
	}

	public int GetNumEnemyRandom(int numLevel){
		if (numLevel < 30) {
			// Integer ranges exclude the upper bound: 7 or 8 enemies below level 30, otherwise 10
			// or 11.
			return Random.Range(7, 9);
		} else {
			return Random.Range(10,12);
		}
	}

	public void KillEnemy(){
		numberEnemyKilled++;
	}


	public void AutoDestroyEnemy(){
		// Lets Update spawn one more enemy in place of the one removed.
		counter--;
	}
}
