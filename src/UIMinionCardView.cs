/*
 * A minion card showing its sprite and name; a pointer click raises OnClicked with its stored
 * index and itself, which needs an EventSystem in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIMinionCardView : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image minionImage;
    [SerializeField] private Text minionNameText;

    private int index;

    public System.Action<int, UIMinionCardView> OnClicked;

    public void FromData(MinionData data, int index)
    {
        // This keeps sprites of different shapes from being stretched to fill the image rectangle.
        minionImage.preserveAspect = true;
        minionImage.sprite = data.Sprite;
        minionNameText.text = data.minionName;
        this.index = index;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClicked?.Invoke(index, this);
    }
}
