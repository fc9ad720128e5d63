/// <summary>
/// 界面名字: each is also the prefab's name under Resources/UI.
/// </summary>
public enum UIName
{
    NULL,
    TaskPage,
    BubbleRedPage,
    LuckySlyderAdventures,
    GetAwardPage,
    GetAwardPage_verify,
    UserAgreement,
    PrivacyPolicy,
    GetMoneyMessageBG,
    HeavenWInYB,
    HBADDAnimator,
    YBADDAnimator,
    Navigation,
    WithdrawDeposit,
    AbnormalAccount,
    GlobalMessage
}
