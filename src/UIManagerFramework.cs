using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理: pages by name. A page is made on its first ShowUI from Resources "UI/" + name under
/// the scene's Canvas, and made again once its scene has gone.
/// </summary>
public class UIManagerFramework : MonoBehaviour
{
    private Dictionary<UIName, GameObject> pages = new Dictionary<UIName, GameObject>();

    public GameObject ShowUI(UIName name)
    {
        if (!pages.TryGetValue(name, out GameObject page) || page == null)
        {
            GameObject canvas = GameObject.Find("Canvas") ?? new GameObject("Canvas");
            page = pages[name] = Instantiate(Resources.Load<GameObject>("UI/" + name), canvas.transform);
        }
        page.SetActive(true);
        page.GetComponent<IUIMethod>()?.Show();
        return page;
    }

    // A page hides itself in Close; one with no script is hidden here.
    public void CloseUI(UIName name)
    {
        if (!GetUIPageIsShow(name)) return;
        IUIMethod ui = pages[name].GetComponent<IUIMethod>();
        if (ui != null)
        {
            ui.Close();
        }
        else
        {
            pages[name].SetActive(false);
        }
    }

    public void Refresh(UIName name)
    {
        if (GetUIPageIsShow(name))
        {
            pages[name].GetComponent<IUIMethod>()?.Refresh();
        }
    }

    public bool GetUIPageIsShow(UIName name)
    {
        return pages.TryGetValue(name, out GameObject page) && page != null && page.activeSelf;
    }
}
