using System;
using UnityEngine;

/// <summary>
/// 指定された時間後に自身を破壊するクラス
/// </summary>
[Serializable]
public partial class SM_destroyThisTimed : MonoBehaviour
{
    public float destroyTime;

    /// <summary>
    /// 初期化時の設定
    /// </summary>
    public SM_destroyThisTimed()
    {
        // デフォルトの破壊時間を5秒に設定
        destroyTime = 5;
    }

    /// <summary>
    /// ゲーム開始時に呼ばれ、指定された時間後にこのゲームオブジェクトを破壊する
    /// </summary>
    public virtual void Start()
    {
        // 指定された秒後にこのゲームオブジェクトを破壊する
        UnityEngine.Object.Destroy(gameObject, destroyTime);
    }

    /// <summary>
    /// 毎フレームの更新処理
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// メイン処理用
    /// </summary>
    public virtual void Main()
    {
    }
}
