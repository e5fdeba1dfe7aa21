/*
 * Spawns a room's enemies at named points and tracks when a wave ends. Search, or BossPointSearch
 * for a boss room, adds an EnemyGenerate to each spawn point under a spawner object and stores it
 * by the point's name. WaveCreate and CoffinCreate then pair point names with enemy definitions
 * given to setEnemyDic, and ask each point to create its enemy, passing this object back.
 * minusTotal counts the wave down and calls the RoomManager from setRoomManager, so both setters
 * and a search must run before any create call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Appear : MonoBehaviour {

    private RoomManager roomManager;
    /// <summary>
    /// Enemies still alive in the current wave; WaveCreate sets it and minusTotal lowers it.
    /// </summary>
    private int total;
    [SerializeField]
    private HPManager hp;

    [SerializeField]
    private Image HPBase;

    //colliders[0] = Wave,[1] = Coffin
    [SerializeField]
    private Sprite[] colliderSprites = new Sprite[3];

    [SerializeField]
    private GameObject[] effects = new GameObject[2];

    #region CoffinPrefab
    [SerializeField]
    private GameObject coffinprefab;

    public GameObject CoffinPrefab {
        get
        {
            return coffinprefab;
        }
    }
    #endregion

    #region DoorKey
    [SerializeField]
    private GameObject keyPrefab;

    public GameObject DoorKey
    {
        get
        {
            return keyPrefab;
        }
    }
    #endregion

    #region KeyEffect
    [SerializeField]
    private GameObject keyEffect;
    public GameObject KeyEffect {
        get
        {
            return keyEffect;
        }
    }
    #endregion

    public RoomManager room
    {
        get
        {
            return roomManager;
        }
    }

    public GameObject getDamageEffect
    {
        get
        {
            return effects[0];
        }
    }

    public GameObject getDeathEffect
    {
        get
        {
            return effects[1];
        }
    }

    /// <summary>
    /// Indexes the array directly, so a number outside it throws IndexOutOfRangeException.
    /// </summary>
    public Sprite getColliderSprite(int num)
    {
        return colliderSprites[num];
    }

    public void NewHP(float current)
    {
        hp.BossDamage(current);
    }

    public void HPBaseActive()
    {
        HPBase.gameObject.SetActive(true);
    }

    #region setDictionary
    public void setEnemyDic(Dictionary<string, EnemyStruct> dic)
    {
        enemyDictionary = dic;
    }
    #endregion

    #region setRoom
    public void setRoomManager(RoomManager room)
    {
        roomManager = room;
    }
    #endregion

    #region createWave
    /// <summary>
    /// Each entry spawns one enemy, so three entries need three minusTotal calls before nextWave.
    /// An empty array sets total to 0 and spawns nothing. A point or enemy name that is not in the
    /// dictionaries throws KeyNotFoundException partway through, and the enemies already spawned
    /// stay in place.
    /// </summary>
    public void WaveCreate(WaveStruct[] wave)
    {
        total = wave.Length;
        for (int i = 0; i < wave.Length; i++)
        {
            waveDictionary[wave[i].PointName].Create(enemyDictionary[wave[i].EnemyName],this,true,true);
        }
    }
    #endregion

    #region createCoffin
    /// <summary>
    /// Keys are coffin point names and values are enemy names; unlike WaveCreate, this leaves total
    /// unchanged.
    /// </summary>
    public void CoffinCreate(Dictionary<string, string> coffinDic)
    {
        foreach (var key in coffinDic)
        {
            coffinDictionary[key.Key].Coffin(enemyDictionary[key.Value],this);
        }
    }
    #endregion

    #region CreateBossCoffin
    public void BossCoffinCreate(Dictionary<string, string> coffinDic,GameObject root)
    {
        foreach (var key in coffinDic)
        {
            coffinDictionary[key.Key].BossCoffin(enemyDictionary[key.Value], this,root);
        }
    }
    #endregion

    #region DeathEvent
    public void minusTotal() {
      // nextWave runs when the count reaches zero, and again on every later call while the count
      // stays at or below zero.
      total--;
      if (total <= 0) {
        roomManager.nextWave();
      }
    }

    //DictionaryのenemyStruct
    private Dictionary<string, EnemyStruct> enemyDictionary;
    //Dictionaryの座標名とスポナー
    private Dictionary<string, EnemyGenerate> waveDictionary = new Dictionary<string, EnemyGenerate>();
    //Dictionaryの棺
    private Dictionary<string, EnemyGenerate> coffinDictionary = new Dictionary<string, EnemyGenerate>();
    #endregion

    #region wave&coffinpoint

    #region bosspoint
    public void BossPointSearch(GameObject spawner)
    {
        // Only direct children of spawner become points here, and the wave dictionary keeps its
        // contents.
        coffinDictionary.Clear();
        foreach (Transform child in spawner.transform)
        {
            EnemyGenerate add = child.gameObject.AddComponent<EnemyGenerate>();
            coffinDictionary.Add(child.name, add);
        }
    }
    #endregion

    /*
     * エネミーが出現するポイント、棺桶ポイントの子要素を全取得する。
     */
    public void Search(GameObject spawner)
    {
        // Both maps are rebuilt. Only grandchildren under children named exactly Wave or Coffin
        // become points, and a repeated name among them makes Add throw ArgumentException.
        waveDictionary.Clear();
        coffinDictionary.Clear();
        foreach (Transform child in spawner.transform)
        {
            if (child.name == "Wave") {
                foreach (Transform grandChild in child) {
                    EnemyGenerate add = grandChild.gameObject.AddComponent<EnemyGenerate>();
                    waveDictionary.Add(grandChild.name, add);
                }
            }

            if (child.name == "Coffin") {
                foreach (Transform grandChild in child) {
                    EnemyGenerate add = grandChild.gameObject.AddComponent<EnemyGenerate>();
                    coffinDictionary.Add(grandChild.name, add);
                }
            }
        }
    }
    #endregion
}
