/*
 * Value type that holds one enemy's prefab, numeric stats, type labels and key flag; each copy is
 * independent.
 */
using UnityEngine;

public struct EnemyStruct {
public GameObject enemyprefab;
public int HP;
public int Speed;
public int MoveKeepTime;
public int WaitKeepTime;
public int Attack;
public int Score;
public float Scale;
public string Type;
public string ColliderType;
public bool HasKey;

}
