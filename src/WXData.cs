using UnityEngine;

//微信登入 the token is kept in PlayerPrefs for the next launch
public class WXData
{
    public string TOKEN
    {
        get { return PlayerPrefs.GetString("TOKEN"); }
        set { PlayerPrefs.SetString("TOKEN", value); }
    }
    public string WXCode;
}
