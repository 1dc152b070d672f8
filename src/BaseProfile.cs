/*
 * Keeps settings and progress in PlayerPrefs, one key per value. A getter that finds its key
 * missing writes the default and saves it, so values persist without a separate load step. Each
 * setter writes and then flushes through save.
 */
using UnityEngine;

public class BaseProfile  {
	public int maxLevels=20;
	public bool isSound{
		get{
			if(!PlayerPrefs.HasKey("isSound")){
				PlayerPrefs.SetInt("isSound",1);save();
			}
			return PlayerPrefs.GetInt("isSound")==1;
		}
		set{
			PlayerPrefs.SetInt("isSound",value?1:0);save();
		}
	}
	public float maxtime{
		get{
			if(!PlayerPrefs.HasKey("maxtime")){
				PlayerPrefs.SetFloat("maxtime",0);save();
			}
			return PlayerPrefs.GetFloat("maxtime");
		}
		set{
			PlayerPrefs.SetFloat("maxtime",value);save();
		}
	}
	public  bool isMusic{
		get{
			if(!PlayerPrefs.HasKey("isMusic")){
				PlayerPrefs.SetInt("isMusic",1);save();
			}
			return PlayerPrefs.GetInt("isMusic")==1;
		}
		set{
			PlayerPrefs.SetInt("isMusic",value?1:0);save();
		}
	}
	public  float soundVolume{
		get{
			if(!PlayerPrefs.HasKey("soundVolume")){
				PlayerPrefs.SetFloat("soundVolume",1f);save();
			}
			return PlayerPrefs.GetFloat("soundVolume");
		}
		set{
			PlayerPrefs.SetFloat("soundVolume",value);save();
		}
	}
	public  float musicVolume{
		get{
			if(!PlayerPrefs.HasKey("musicVolume")){
				PlayerPrefs.SetFloat("musicVolume",1f);save();
			}
			return PlayerPrefs.GetFloat("musicVolume");
		}
		set{
			PlayerPrefs.SetFloat("musicVolume",value);save();
		}
	}
	public  int level{
		get{
			if(!PlayerPrefs.HasKey("level")){
				PlayerPrefs.SetInt("level",1);save();
			}
			return PlayerPrefs.GetInt("level");
		}
		set{
			PlayerPrefs.SetInt("level",value);save();
		}
	}
	public int rating{
		get{
			if(!PlayerPrefs.HasKey("rating")){
				PlayerPrefs.SetInt("rating",0);save();
			}
			return PlayerPrefs.GetInt("rating");
		}
		set{
			PlayerPrefs.SetInt("rating",value);save();
		}
	}
	public int score{
		get{
			if(!PlayerPrefs.HasKey("score")){
				PlayerPrefs.SetInt("score",0);save();
			}
			return PlayerPrefs.GetInt("score");
		}
		set{
			PlayerPrefs.SetInt("score",value);save();
		}
	}
	public int gold{
		get{
			if(!PlayerPrefs.HasKey("gold")){
				PlayerPrefs.SetInt("gold",0);save();
			}
			return PlayerPrefs.GetInt("gold");
		}
		set{
			PlayerPrefs.SetInt("gold",value);save();
		}
	}
	/// <summary>
	/// Stars for level id are stored under "level" plus the id, so id 0 uses "level0". A missing
	/// key is created as 0 before it is read.
	/// </summary>
	public  int getStars(int id){
		if(!PlayerPrefs.HasKey("level"+id)){
			PlayerPrefs.SetInt("level"+id,0);save();
		}
		return PlayerPrefs.GetInt("level"+id);
	}
	public  void setStars(int id,int value){
		// Stars only go up. A missing key reads as 0, so any positive value is stored. A lower or
		// equal value leaves the record unchanged.
		if (PlayerPrefs.GetInt ("level" + id) < value) {
			PlayerPrefs.SetInt ("level" + id, value);
			save ();
		}
	}
	public  int levels{
		get{
			if(!PlayerPrefs.HasKey("maxLevel")){
				PlayerPrefs.SetInt("maxLevel",1);save();

			}
			return PlayerPrefs.GetInt("maxLevel");
		}
		set{

			// Stores one past the given level whenever that level is at least the current value.
			// With current 3, a value of 3 stores 4, and a value of 2 changes nothing.
			if(!PlayerPrefs.HasKey("maxLevel")||levels<=value){
				Debug.Log("save");
				PlayerPrefs.SetInt("maxLevel",value+1);
				save();
			}
		}
	}
	/// <summary>
	/// Every setter and every default write calls this right after writing.
	/// </summary>
	public  void save(){
		PlayerPrefs.Save();
	}
}
