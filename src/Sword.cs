/*
 * While attacking is toggled on, spawns a slash through Slashing.Factory at this object's position
 * and rotation whenever none exists, so a new one appears only after the previous one is
 * destroyed.
 */
using UnityEngine;

public class Sword : MonoBehaviour {
	GameObject weapon;
	GameObject slashing;
	Slashing.Factory slashingFactory;
	
	bool isAttacking = false;
	
	void Awake() {
		slashingFactory = new Slashing.Factory();
	}
	
	void Attack(GameObject parent, Vector3 pos, Quaternion rot) {
		rot *= Quaternion.Euler(new Vector3(0,0,0));
		this.slashing = this.slashingFactory.Create(parent, pos, rot);
	}
	
	void Update() {
		if (this.isAttacking && !slashing) {
			Attack(this.gameObject, this.transform.position
				, this.transform.rotation);
		}
	}
	
	public void ToggleAttack() {
		this.isAttacking = !isAttacking;
	}
}
