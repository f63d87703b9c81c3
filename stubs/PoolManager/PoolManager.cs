// Stand-in for the pool manager package: named pools that reuse despawned instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager {

	public static readonly SpawnPools Pools = new SpawnPools();
}

public class SpawnPools {

	readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

	/// <summary>
	/// Made on first use.
	/// </summary>
	public SpawnPool this[string name] {
		get {
			if (!_pools.TryGetValue(name, out SpawnPool pool)) {
				pool = _pools[name] = new SpawnPool();
			}
			return pool;
		}
	}

	internal void Clear() {
		_pools.Clear();
	}
}

public class SpawnPool {

	readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
	readonly List<Transform> _despawned = new List<Transform>();

	/// <summary>
	/// Reuses a despawned instance of the prefab, else instantiates one.
	/// </summary>
	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation) {
		_despawned.RemoveAll(t => t == null);
		Transform instance = _despawned.Find(t => _prefabOf[t] == prefab);
		if (instance != null) {
			_despawned.Remove(instance);
			instance.gameObject.SetActive(true);
			instance.position = position;
		} else {
			instance = ((GameObject)Object.Instantiate(prefab.gameObject, position, rotation)).transform;
			_prefabOf[instance] = prefab;
		}
		return instance;
	}

	public void Despawn(Transform instance) {
		instance.gameObject.SetActive(false);
		_despawned.Add(instance);
		instance.gameObject.SendMessage("OnDespawned");
	}
}
