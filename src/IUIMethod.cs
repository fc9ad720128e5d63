/// <summary>
/// 界面接口: what UIManagerFramework calls on a page.
/// </summary>
public interface IUIMethod
{
    void Close();
    void Refresh();
    void Show();
}
