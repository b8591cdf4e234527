/*
 * Shows and hides a panel through one CanvasGroup: alpha goes to 1 or 0, and interactable and
 * blocksRaycasts follow only when their inspector toggles are on.
 */
using UnityEngine;

public abstract class BaseViewController : MonoBehaviour
{
    [SerializeField] protected CanvasGroup canvasGroup;
    /// <summary>
    /// When false, Show and Hide leave interactable untouched, so the panel can turn invisible
    /// while still taking input.
    /// </summary>
    [SerializeField] private bool controlInteractable = true;
    [SerializeField] private bool controlBlocksRaycast = true;

    public virtual void Show()
    {
        canvasGroup.alpha = 1f;
        if(controlInteractable)
        {
            canvasGroup.interactable = true;
        }
        if(controlBlocksRaycast)
        {
            canvasGroup.blocksRaycasts = true;
        }
    }

    public virtual void Hide()
    {
        canvasGroup.alpha = 0f;
        if(controlInteractable)
        {
            canvasGroup.interactable = false;
        }
        if(controlBlocksRaycast)
        {
            canvasGroup.blocksRaycasts = false;
        }
    }
}
