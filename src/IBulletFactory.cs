using UnityEngine;

/// <summary>
/// 弾を生成してくれるファクトリ
/// </summary>
abstract class IBulletFactory
{
    public ulong uniqueID { get; set;}

    /// <summary>
    /// 弾を発射する関数
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <returns></returns>
    public abstract IBullet Create(GameObject parent, Vector3 pos, Quaternion rot);

    /// <summary>
    /// The ID is only kept on the factory. Every caller shown passes 0.
    /// </summary>
    public IBulletFactory(ulong _uniqueID)
    {
        this.uniqueID = _uniqueID;
    }
}
