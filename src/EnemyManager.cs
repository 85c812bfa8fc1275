using UnityEngine;
using System.Collections.Generic;

class EnemyManager : SingletonMonoBehaviour<EnemyManager>
{
	Dictionary<ulong, IEnemy> m_enemies = new Dictionary<ulong, IEnemy>();

	public static GameObject Create()
	{
		return null;
	}


	public GameObject CreateEnemy(IEnemyFactory factory )
	{
		IEnemy enemy = factory.Create(this.gameObject);
		// Keyed by the factory's uniqueID. Dictionary.Add throws if that ID is already in use.
		this.m_enemies.Add( factory.uniqueID , enemy);
		return enemy.gameObject;
	}

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }
}
