/*
 * When its GameObject is destroyed, spawns each listed prefab at that position with no rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstantiateOnDestroy : MonoBehaviour
{
    [SerializeField] private List<GameObject> instantiateOnDestroy;

    void OnDestroy()
    {
        foreach (var prefab in instantiateOnDestroy)
        {
            Instantiate(prefab, transform.position, Quaternion.identity);
        }
    }
}
