/*
 * Trigger zone that calls HealAll on any Trainer entering it, and fades its shared material with
 * distance to a tracked transform.
 */
using UnityEngine;

public class HealPost : MonoBehaviour
{
    [SerializeField] private Transform alphaDistanceTransform;
    [SerializeField] private MeshRenderer meshRenderer;

    void Update()
    {
        Color color = meshRenderer.sharedMaterial.color;
        float distance = Vector3.Distance(transform.position, alphaDistanceTransform.position);
        Debug.Log("Player DIstance: " + distance);
        // Opacity is 1 within 10 units and falls to 0 at 50, so 30 units gives 0.5. The clamp caps
        // it at 0.7 close up.
        color.a = 1f - Mathf.InverseLerp(10f, 50f, distance);
        color.a = Mathf.Clamp(color.a, 0f, 0.7f);
        Debug.Log(color.a);
        // Setting sharedMaterial changes every renderer that uses that material.
        meshRenderer.sharedMaterial.color = color;
    }

    private void OnTriggerEnter(Collider other)
    {
        Trainer trainer = other.GetComponent<Trainer>();
        if (trainer != null)
        {
            trainer.HealAll();
        }
    }
}
