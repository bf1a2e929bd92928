/*
 * Loads per-level wave data from the "WaveEnemyInfo" text asset in Resources with XmlSerializer,
 * filling Level records that hold an id, an enemy count and an enemy type code. Lookups index the
 * list by level − 1 and ignore id, so levels must be listed in order starting at 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WaveEnemyInfo {
	
	private List<Level> levels;
	public WaveEnemyInfo(){
		string path = "WaveEnemyInfo";
		LevelContainer container = LevelContainer.Load (path);
		levels = container.levels;

		
	}

	public int GetNumEnemyInWave(int level){
		// Level 1 reads levels[0]; a level past the end of the list throws
		// ArgumentOutOfRangeException.
		return levels [level - 1].num;
	}

	public int GetTypeEnemy(int level){
		return levels [level - 1].type;
	}


}

public class Level{ 
	public int id; 
	public int num; 
	public int type; 
}

/// <summary>
/// The expected XML is levelcontainer &gt; levels &gt; level, with each of Level's public fields as
/// a child element.
/// </summary>
[XmlRoot("levelcontainer")]
public class LevelContainer{ 
	[XmlArray("levels")] 
	[XmlArrayItem ("level")] 
	public List<Level> levels = new List<Level>();
	
	public static LevelContainer Load(string path){ 
		
		TextAsset _xml = Resources.Load<TextAsset>(path); 
		
		XmlSerializer serializer = new XmlSerializer(typeof(LevelContainer)); 
		
		using(System.IO.StringReader reader = new System.IO.StringReader(_xml.text)){ 
			return serializer.Deserialize(reader) as LevelContainer; 
		}
	}
} 
