using UnityEngine;

/// <summary>
/// 弾丸
/// </summary>
abstract class IBullet : Photon.MonoBehaviour {

    

}
