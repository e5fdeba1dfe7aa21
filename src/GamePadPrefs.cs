/*
 * Wraps PlayerPrefs: it stores a pad number (1 when unset) and string IDs under keys the caller
 * gives. getID and DataDelete always use the registerID key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePadPrefs : SingletonMonoBehaviour <GamePadPrefs>{

    private const string nowPad = "PadPrefs";

    public void SavePadPrefs(int num){
        PlayerPrefs.SetInt(nowPad, num);
    }

    public int LoadPadPrefs(){
        return PlayerPrefs.GetInt(nowPad, 1);
    }

    public void saveID(string name, string num){
      PlayerPrefs.SetString(name, num);
    }

    public bool LoadID (string name){
  	   	return PlayerPrefs.HasKey(name);
    }

    public string getID () {
      return PlayerPrefs.GetString("registerID");
    }

    public void DataDelete(){
      PlayerPrefs.DeleteKey("registerID");
    }
}
