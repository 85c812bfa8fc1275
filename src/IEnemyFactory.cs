/*
 * Base for enemy factories that carry an ID and build an enemy under a parent.
 */
using UnityEngine;

abstract class IEnemyFactory : IFactory<IEnemy>
{
	public ulong uniqueID { get; set;}

    public abstract IEnemy Create(GameObject parent);

	public IEnemyFactory( ulong _uniqueID)
	{
		this.uniqueID = _uniqueID;
	}
}
