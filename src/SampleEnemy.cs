/*
 * An enemy with empty update and trigger handlers. Its factory loads the Enemy prefab locally
 * rather than over Photon, parents it, names it Enemy and returns its SampleEnemy component.
 */
using UnityEngine;

/// <summary>
/// 敵キャラのサンプル
/// </summary>
class SampleEnemy : IEnemy {

    // Update is called once per frame
    void Update () {
	
	}

	void OnTriggerEnter(Collider other){
	}


    public class Factory : IEnemyFactory
    {
        public Factory(ulong uniqueID) :base(uniqueID)
        {

        }


        public override IEnemy Create(GameObject parent)
        {

            UnityEngine.Object prefab =
            Resources.Load("Prefab/Enemy");
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = parent.transform;
            obj.name = "Enemy";

            return obj.GetComponent<SampleEnemy>();
        
            
        }
    }
}
