/*
 * Lists a minion's learned abilities as buttons named through AbilityDataService, and passes a
 * click on as the ability's position in learnedAbilities.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIAbilityListView : MonoBehaviour
{
    private List<UIAbilityView> abilityViews = new List<UIAbilityView>();
    [SerializeField] private UIAbilityView abilityViewPrefab;
    [SerializeField] private Transform abilityViewParent;

    public System.Action<int> OnAbilitySelected;

    /// <summary>
    /// Previous views are not cleared here, so Hide must run between calls or the rows from both
    /// calls stay on screen.
    /// </summary>
    public void Show(MinionData minionData, AbilityDataService abilityDataService)
    {
        gameObject.SetActive(true);

        // The index is the position in learnedAbilities, not the ability id; for example, the
        // third learned ability reports 2.
        int index = 0;
        foreach (var abilityId in minionData.learnedAbilities)
        {
            var uiView = Instantiate(abilityViewPrefab, abilityViewParent, false);
            uiView.OnAbilitySelected += AbilitySelected;

            AbilityData ability = abilityDataService.GetAbility(abilityId);
            uiView.FromData(minionData, index, ability.name);
            abilityViews.Add(uiView);
            index++;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var item in abilityViews)
        {
            Destroy(item.gameObject);
        }
        abilityViews.Clear();
    }

    private void AbilitySelected(int index)
    {
        OnAbilitySelected?.Invoke(index);
    }
}
