using UnityEngine;

public class BossBullette : MonoBehaviour {

    //PhotonView
    PhotonView photonView;

	// Use this for initialization
	void Start () {
        photonView = GetComponent<PhotonView>();
	}
	
	// Update is called once per frame
	void Update () {
        // Moves four units per second, scaled by frame time.
        Vector3 add = transform.forward * 4f * Time.deltaTime;
		transform.localPosition += add;

		if(transform.position.x < -50 || 50 < transform.position.x || transform.position.z < -50 || 50 < transform.position.z){
			// Only the owner may network-destroy it. Other clients drop it when that destroy
			// arrives.
			if (photonView.isMine)
			{
				PhotonNetwork.Destroy(gameObject);
			}
		}
	}

    /// <summary>
    /// 衝突判定(ステージとプレイヤーと衝突)
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 13 && photonView.isMine)
        {
            PhotonNetwork.Destroy(gameObject);
        }

    }
}
