using UnityEngine;

/// <summary>
/// 親の下にTを生成するファクトリ
/// </summary>
interface IFactory<T>
{
    T Create(GameObject parent);
}
