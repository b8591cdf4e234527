/*
 * Keeps a square area topped up with wild minions. Every ten seconds, if fewer than maximumCount
 * are alive, it picks a random point in the box and spawns a random entry from its list there, but
 * only when that point is outside the main camera's view. Spawned controllers point back here, so
 * they roam inside the box and call Despawn, which frees a slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MinionSpawnData
{
    public int minionID;
    public float rarity;
    public int minimumLevel;
    public int maximumLevel;
}

public class Spawner : MonoBehaviour
{
    [SerializeField] private float size;
    [SerializeField] private List<MinionSpawnData> minionID;
    [SerializeField] private int maximumCount = 10;

    private List<MinionController> spawnedMinions = new List<MinionController>();
    void OnDrawGizmos()
    {
	    Gizmos.DrawWireCube(transform.position, new Vector3(size,1,size));
    }
    void OnDrawGizmosSelected()
    {
	    Gizmos.DrawCube(transform.position, new Vector3(size,1,size));
    }

    private void Start()
    {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            // When the cap is reached or the point is visible, that tick is skipped and the next
            // try comes ten seconds later.
            yield return new WaitForSeconds(10);
            if (this.spawnedMinions.Count >= this.maximumCount)
            {
                continue;
            }

            Debug.Log("Spawned Minion Count: " + this.spawnedMinions.Count);
            Debug.Log("Maximum Minion Count: " + this.maximumCount);
            Vector3 point = RandomPointInBox(transform.position, new Vector3(size,1,size));
            if (IsPointBehindCamera(Camera.main, point))
            {
                // An empty list makes RandomItem throw, which ends this coroutine.
                var spawnData = minionID.RandomItem();
                Spawn(spawnData, point);
            }
        }
    }

    void Spawn(MinionSpawnData spawnData, Vector3 position)
    {
	    var minionService = FindObjectOfType<MinionDataService>();
        var minion = minionService.GetMinion(spawnData.minionID);
	    var gameObject = GameObject.Instantiate(minion.prefab, position, Quaternion.identity);
	    var view = gameObject.GetComponent<Minion>();
	    view.SetFrom(minion);
	    var controller = gameObject.GetComponent<MinionController>();
	    this.spawnedMinions.Add(controller);
	    controller.spawnerOwner = this;
	    // The int overload excludes maximumLevel, so bounds 3 and 6 give 3, 4 or 5; equal bounds
	    // give that level.
	    var targetLevel = UnityEngine.Random.Range(spawnData.minimumLevel, spawnData.maximumLevel);
	    // A minion whose base level already meets the target is left as it is.
	    while (view.Data.level < targetLevel)
	    {
		    view.Data.LevelUp();
	    }
    }

    public Vector3 GetRandomPosition()
    {
        return RandomPointInBox(transform.position, new Vector3(size, 1, size));
    }

    public static Vector3 RandomPointInBox(Vector3 center, Vector3 size)
    {
        // Each axis falls within plus or minus half the size around center, so y varies by 0.5
        // either way.
        return center + new Vector3(
            (UnityEngine.Random.value - 0.5f) * size.x,
            (UnityEngine.Random.value - 0.5f) * size.y,
            (UnityEngine.Random.value - 0.5f) * size.z
        );
    }

    public void Despawn(MinionController minionController)
    {
        this.spawnedMinions.Remove(minionController);
        Destroy(minionController.gameObject);
    }

    static bool IsPointBehindCamera(Camera camera, Vector3 worldPoint)
    {
        // Visible points have viewport x and y within 0..1 and z above 0; points on the edges
        // count as visible.
        var screenPoint = Camera.main.WorldToViewportPoint(worldPoint);
// Movement is out of the screen viewpoint.
        return screenPoint.x < 0
               || screenPoint.x > 1f
               || screenPoint.y < 0
               || screenPoint.y > 1f
               || screenPoint.z <= 0
            ;
    }
}
