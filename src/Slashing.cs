/*
 * A sword slash that orbits its parent. Each frame it reads the parent's InputController and sets
 * direction to 1 on RIGHT or -1 on LEFT, with LEFT winning if both are held. It then rotates
 * around the parent's Y axis at two turns per second. Colliding with Boss(Clone) calls BossDamage
 * with atcDamag.
 */
using UnityEngine;

/// <summary>
/// 弾
/// </summary>
class Slashing : MonoBehaviour
{
	private InputController m_inputController;
    int direction = 1;
	
	//ダメージ
	public int atcDamag = 2;

	void Start () {
		// Needs a parent that carries an InputController; Factory.Create is what sets the parent.
		m_inputController = this.transform.parent.GetComponent< InputController >();
	}

    void Update()
    {
		if(m_inputController.GetEvent().RIGHT){
			direction=1;
		}

		if(m_inputController.GetEvent().LEFT){
			direction=-1;
		}
		transform.RotateAround( transform.parent.position, Vector3.up, direction * 360 * Time.deltaTime * 2);
		
    }

	//ダメージを与える
	void OnCollisionEnter(Collision collision){
		if("Boss(Clone)" == collision.gameObject.name){
			collision.gameObject.GetComponent<BossControl>().BossDamage(atcDamag);
		}
	}
	
	void OnTriggerEnter(Collider other){
	}

    public class Factory
    {
        public Factory()
        {

        }

        // parentは攻撃元オブジェクト
        public GameObject Create(GameObject parent, Vector3 pos, Quaternion rot)
        {
            UnityEngine.Object prefab =
            Resources.Load("Prefab/Slashing");
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = parent.transform;
            obj.name = "Slashing";

            obj.transform.position = pos;
            obj.transform.rotation = rot;

            // Pushes the slash 0.6 units ahead of pos along the forward axis of the given
            // rotation.
            obj.transform.position += obj.transform.forward*0.6f;

            return obj;
    }
    }
}
