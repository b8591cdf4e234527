/*
 * One ability button: FromData sets its label and index, and a click raises OnAbilitySelected with
 * that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAbilityView : MonoBehaviour
{
    [SerializeField] private Text abilityNameText;
    [SerializeField] private Button button;

    private int index;

    public System.Action<int> OnAbilitySelected;

    public void FromData(MinionData data, int index, string name)
    {
        abilityNameText.text = name;
        // Old listeners are never removed, so call FromData only once per view.
        button.onClick.AddListener(AbilitySelected);
        this.index = index;
    }

    public void AbilitySelected()
    {
        OnAbilitySelected?.Invoke(index);
    }
}
