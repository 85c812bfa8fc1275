/*
 * On the owning client only, loads the Marker prefab and attaches a copy as a child, 1.3 units
 * below the player's local position and with the prefab's own rotation, so the local player can
 * find themselves.
 */
using UnityEngine;

/// <summary>
/// プレイヤーが自分を認識できるようにするため、目印を付ける。
/// </summary>
	public class PlayerMarker : MonoBehaviour
	{

		// Use this for initialization
		void Start ()
		{
		//　自分のゲームオブジェクトだった場合、マーカーを付ける。
				if (GetComponent<PhotonView> ().isMine) {
						GameObject marker = (GameObject)Resources.Load ("Prefab/Marker");

						//プレイヤーの足元にあたる座標
						Vector3 markerPos = this.transform.localPosition + new Vector3 (0f, -1.3f, 0f);

						//プレイヤーのオブジェクトにマーカーを反映させる
						GameObject g = (GameObject)Instantiate (marker);
						g.transform.parent = this.transform;
						g.transform.position = markerPos;
						g.transform.rotation = marker.transform.rotation;
				}	
		}
}
