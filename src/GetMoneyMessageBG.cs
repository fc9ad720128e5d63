/*
 * Shows a server message from the static code and message fields. Those fields must be set before
 * the page is shown; a null message throws in Refresh. The code picks which button appears: one
 * set of codes shows only the acknowledge button, another shows the button that plays a reward ad
 * and opens the award flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyMessageBG : UIManagerController
{
    public Button closeButton;
    public Button button;
    public Button kenow;

    public Text message_Text;

    public static string code;
    public static string message;

    public Text ShowMessageText_A;
    private void Awake()
    {
        button.onClick.AddListener(() => {
            // The page closes and type-1 award data is set only inside the callback passed to
            // UIShowReward.
            UIShowReward(() => {
                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetMoneyMessageBG);
                SingletonMonoManager<GameDataManager>.Instance.Award_ShowSetDataOpenPage(1, UIName.NULL, 0, 0, false);
            });
        });
        closeButton.onClick.AddListener(() => {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetMoneyMessageBG);
        });
        kenow.onClick.AddListener(() => {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetMoneyMessageBG);
        });
    }


    public override void Close()
    {
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        // Codes that are not listed change neither button, so they keep whatever visibility an
        // earlier message left.
        switch (code)
            {
                case "200006":
                case "200011":
                case "200027":
                case "200017":
                case "200014":
                case "200028":
                case "200020":
                case "200015":
                case "200016":
                case "200021":
                    kenow.gameObject.SetActive(true);
                    button.gameObject.SetActive(false);
                    break;
                case "200018"://游戏中提现
                case "200019"://非等级要求提现
                case "200031":
                    kenow.gameObject.SetActive(false);
                    button.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        message_Text.text = message.ToString();
    }

    public override void ShowPage()
    {
        ShowMessageText();
        Refresh();
    }
    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }
}
