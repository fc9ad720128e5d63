/*
 * One selectable ingot withdrawal amount in a toggle group. Turning it on colours the amount,
 * shows the selection mark and reports the row's ID to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class WDIngotMoney : MonoBehaviour
{
    public Text moneyNumber;
    public GameObject selectedState;
    public Toggle toggleButton;

    private System.Action<int> SetGetMoney;
    private int ID;
    void Awake()
    {
        toggleButton.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                moneyNumber.color = Color.green;
                SetGetMoney?.Invoke(ID);
                selectedState.SetActive(true);
            }
            else
            {
                // Turning off skips the callback; only the newly selected row reports.
                moneyNumber.color = new Color(106f / 255f, 58f / 255f, 22f / 255f);
                selectedState.SetActive(false);
            }
        });
    }
    public void SetShowState(InfiniteGetMoneyData data, ToggleGroup _groupParent, System.Action<int> callBack = null, bool isSelected = false)
    {
        moneyNumber.text = data.moneyNum + "元";
        ID = data.ID;
        // The group is assigned only once, so later calls keep the first group.
        if (toggleButton.group == null)
        {
            toggleButton.group = _groupParent;
        }
        if (callBack != null)
        {
            // A null callback keeps the one already set, so a row can be refreshed without passing
            // it again.
            SetGetMoney = callBack;
        }
        // ID and callback are set before the toggle turns on, so the change event reports this
        // row's ID. A toggle that is already on fires no event.
        if (isSelected)
        {
            SetSelect();
        }
    }

    private void SetSelect()
    {
        toggleButton.isOn = true;
    }


}
