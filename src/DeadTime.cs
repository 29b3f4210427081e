using System;
using UnityEngine;

/// <summary>
/// 自動的に指定された時間後にオブジェクトを破壊するクラス
/// </summary>
[Serializable]
public partial class DeadTime : MonoBehaviour
{
    public float deadTime;

    /// <summary>
    /// 初期化時に呼ばれ、指定された時間後にこのゲームオブジェクトを破壊する
    /// </summary>
    public virtual void Awake()
    {
        // deadTime秒後にこのゲームオブジェクトを破壊する
        UnityEngine.Object.Destroy(gameObject, deadTime);
    }

    /// <summary>
    /// メイン処理用
    /// </summary>
    public virtual void Main()
    {
    }
}
