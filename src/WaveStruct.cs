using UnityEngine;

/// <summary>
/// スポーンするポイントと敵の名前を持つ構造体
/// </summary>
public class WaveStruct
{
    /// <summary>
    /// One spawn entry of a wave; a wave is an array of these.
    /// </summary>
    public string PointName;//出発ポイント
    public string EnemyName;//敵の名前
}
