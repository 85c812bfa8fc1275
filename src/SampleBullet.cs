/*
 * A network bullet that moves 0.2 units along its forward axis each frame, so its speed depends on
 * frame rate. The owner destroys it when it goes beyond ±50 on X or Z. Hitting an object named
 * Boss(Clone) deals atcDamag and pushes that object's rigidbody. The factory network-instantiates
 * the Bullet prefab.
 */
using UnityEngine;

/// <summary>
/// 弾
/// </summary>
class SampleBullet : IBullet
{
	public int atcDamag = 2;

    void Update()
    {
        Vector3 add = transform.forward * 0.2f;
        transform.localPosition += add;

		if(transform.position.x < -50 || 50 < transform.position.x || transform.position.z < -50 || 50 < transform.position.z){
			if (photonView.isMine)
			{
				PhotonNetwork.Destroy(gameObject);
			}
		}
    }

	//ダメージ
	void OnTriggerEnter(Collider other){
		// The boss is matched by the instantiated clone's name, so an object under any other name
		// takes no damage.
		if ("Boss(Clone)" == other.name) {
			other.GetComponent<BossControl> ().BossDamage (atcDamag);
			other.transform.collider.attachedRigidbody.AddForce(transform.forward*10);
			// Each client's copy hits that client's boss; only the owner removes the bullet.
			if (photonView.isMine)
			{
				PhotonNetwork.Destroy(gameObject);
			}
		} 
	}

    public class Factory : IBulletFactory
    {
        public Factory(ulong uniqueID) : base(uniqueID){

        }
        public override IBullet Create(GameObject parent, Vector3 pos, Quaternion rot)
        {
            GameObject obj = PhotonNetwork.Instantiate("Prefab/Bullet",
                pos, rot, 0);

            return obj.GetComponent<SampleBullet>();
        

        }
    }
}
