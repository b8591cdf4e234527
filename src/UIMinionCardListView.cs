/*
 * Shows minions as clickable cards. Show activates the panel and spawns one UIMinionCardView per
 * minion, tagged with its position in the list. Clicks are passed on through OnMinionSelected, and
 * the clicked card can first be moved to the front of its siblings. Hide deactivates the panel,
 * destroys the cards and removes the close button's listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIMinionCardListView : MonoBehaviour
{
    [SerializeField] private UIMinionCardView minionInventoryView;
    [SerializeField] private Transform parent;
    [SerializeField] private bool reOrderOnClick;
    [SerializeField] private UnityEngine.UI.Button closeOnClick;

    private List<UIMinionCardView> views = new List<UIMinionCardView>();

    public System.Action<int, UIMinionCardView> OnMinionSelected;

    public void Show(List<MinionData> minions, bool showCloseButton = true)
    {
        gameObject.SetActive(true);
        int index = 0;
        foreach (var minion in minions)
        {
            var inventoryView = Instantiate(minionInventoryView, parent, false);
            inventoryView.OnClicked += MinionClicked;
            inventoryView.FromData(minion, index);
            views.Add(inventoryView);
            index++;
        }

        // Hide is added on every Show, and Hide removes all listeners, so they don't pile up
        // across show and hide cycles.
        if (showCloseButton)
        {
            closeOnClick.gameObject.SetActive(true);
            closeOnClick.onClick.AddListener(Hide);
        }
        else
        {
            closeOnClick.gameObject.SetActive(false);
        }
    }

    private void MinionClicked(int minionIndex, UIMinionCardView cardView)
    {
        if (reOrderOnClick)
        {
            var rectTransform = cardView.transform as RectTransform;
            // Moving the card to the first sibling puts it first in its parent's order, which a
            // layout group uses for placement.
            rectTransform.SetAsFirstSibling();
        }
        OnMinionSelected?.Invoke(minionIndex, cardView);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var item in views)
        {
            Destroy(item.gameObject);
        }
        views.Clear();
        closeOnClick.onClick.RemoveAllListeners();
    }
}
