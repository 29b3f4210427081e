/*
 * Turns the object once at Start by a random angle on each axis, picked between the negative and
 * positive limit and added to its current rotation; only Y has a default limit, so X and Z stay
 * unturned unless set.
 */
using System;
using UnityEngine;

/// <summary>
/// オブジェクトをランダムな角度に回転させるクラス
/// </summary>
[Serializable]
public partial class SM_randomRotation : MonoBehaviour
{
    /// <summary>
    /// Each limit is in degrees, and a limit of zero leaves its axis unturned.
    /// </summary>
    public float rotationMaxX;
    public float rotationMaxY;
    public float rotationMaxZ;

    /// <summary>
    /// 初期化時の設定
    /// </summary>
    public SM_randomRotation()
    {
        // Y軸方向の最大回転角度を360度に設定（完全な円周回転）
        rotationMaxY = 360;
    }

    /// <summary>
    /// ゲーム開始時に呼ばれ、オブジェクトをランダムな角度に回転させる
    /// </summary>
    public virtual void Start()
    {
        // 各軸の回転角度をランダムに決定
        float x = UnityEngine.Random.Range(-rotationMaxX, rotationMaxX);
        // With the default limit of 360, Y falls anywhere from -360 to 360.
        float y = UnityEngine.Random.Range(-rotationMaxY, rotationMaxY);
        float z = UnityEngine.Random.Range(-rotationMaxZ, rotationMaxZ);

        // ランダムに決定された角度でオブジェクトを回転させる
        transform.Rotate(x, y, z);
    }

    /// <summary>
    /// メイン処理用
    /// </summary>
    public virtual void Main()
    {
    }
}
