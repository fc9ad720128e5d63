/*
 * One red-packet withdrawal amount in a toggle group. It shows the price in red packets and either
 * marks the amount as done or lets it be selected. Selecting it colours the amount, shows the
 * selection mark and reports the row's ID to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class WDRedMoney : MonoBehaviour
{
    public Text moneyNumber;
    public Text redNumber;
    public GameObject selectedState;
    public GameObject completeState;
    public Toggle toggleButton;

    private System.Action<int> SetGetMoney;
    private int ID;

    public GameObject onlyImage;
    void Awake()
    {

        toggleButton.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                moneyNumber.color = Color.green;
                // Only turning on reports the ID, so the callback hears just the newly selected
                // row.
                SetGetMoney?.Invoke(ID);
                selectedState.SetActive(true);
            }
            else
            {
                moneyNumber.color = new Color(106f /255f, 58f / 255f, 22f / 255f);

                selectedState.SetActive(false);
            }
        });
    }
    public void SetShowState(GetMoneyOrLevelData data, bool isComplete, ToggleGroup _groupParent, System.Action<int> callBack = null, bool isSelected = false)
    {
        // A null callback keeps the one already set.
        if (callBack != null)
        {
            SetGetMoney = callBack;
        }
        ID = data.ID;
        moneyNumber.text = data.getmoneyNumber + "元";
        // Shows the cost as the amount times 10000, e.g. "0.3" gives "-3000", whatever the device's
        // decimal separator. A non-numeric amount throws FormatException.
        redNumber.text = string.Format("-{0}", float.Parse(data.getmoneyNumber, System.Globalization.CultureInfo.InvariantCulture) * 10000);
        // A completed amount leaves the group and loses its Toggle component, so it can no longer
        // be selected, and it is drawn grey with the completed mark.
        if (isComplete)
        {
            toggleButton.group = null;
            Destroy(toggleButton);
            completeState.SetActive(true);
            moneyNumber.color = Color.gray;
        }
        else
        {
            // The toggle is turned on before it joins the group. ID and callback are already set,
            // so the change event reports this row.
            if (isSelected)
            {
                SetSelect();
            }
            toggleButton.group = _groupParent;
        }
    }

    private void SetSelect()
    {
        toggleButton.isOn = true;
    }
}
