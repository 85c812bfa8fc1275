using UnityEngine;

/// <summary>
/// Enemyとしての基礎クラス。
/// 
/// </summary>
abstract class IEnemy : Photon.MonoBehaviour {
    

}
