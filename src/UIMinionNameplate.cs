/*
 * Floating nameplate that shows a name, a level and a health bar, turns each frame to match the
 * camera's orientation, and can fade with distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMinionNameplate : MonoBehaviour
{
    [SerializeField] private Text nameText;
    [SerializeField] private Text levelText;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private Image healthImage;
    [SerializeField] private Camera camera;
    [SerializeField] private bool alphaDistanceCamera = true;

    private void Awake()
    {
        if(camera == null)
        {
            camera = Camera.main;
        }
    }

    public void Initialise(string minionName, int level, float healthPercent)
    {
        nameText.text = minionName;
        levelText.text = level.ToString();
        // healthPercent scales the bar's x axis directly, so 1 is full width and 0.5 is half.
        healthImage.transform.localScale = new Vector3(healthPercent, 1, 1);
    }

    void Update()
    {
        if(alphaDistanceCamera)
        {
            // Distance is measured to the camera's parent: at 10 units or closer alpha is 1, and
            // it fades linearly to 0 at 25, so 17.5 gives 0.5.
            canvasGroup.alpha = 1 - Mathf.InverseLerp(10, 25, Vector3.Distance(transform.position, camera.transform.parent.position));
        }
        // Matching the camera's rotation instead of pointing at its position keeps every nameplate
        // parallel to the screen.
        transform.LookAt(transform.position + camera.transform.rotation * Vector3.forward, camera.transform.rotation * Vector3.up);
    }
}
