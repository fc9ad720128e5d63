/*
 * Shows a short global message from GameDataManager with an animation and hides itself 2 seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GlobalMessage : MonoBehaviour, IUIMethod
{
    public Animator ani;
    public string message;
    public Text shwoMessageText;

    public Coroutine ieShowIsOver;
    public void Close()
    {

    }
    //IUIMethod
    public void Refresh()
    {
        
    }
    //IUIMethod
    public void Show()
    {
        message = SingletonMonoManager<GameDataManager>.Instance.GlobalMessage;
        shwoMessageText.text = message;
        // Both branches restart the animation and the 2-second timer. A message arriving while one
        // is shown replaces the text and stays a full 2 seconds from the latest call.
        if (ieShowIsOver == null)
        {
            ieShowIsOver = StartCoroutine(ShowIsOver());
            ani.Play("GlobalMessage", 0, 0);
        }
        else
        {
            StopCoroutine(ieShowIsOver);
            ieShowIsOver = StartCoroutine(ShowIsOver());
            ani.Play("GlobalMessage", 0, 0);
        }
    }

    IEnumerator ShowIsOver()
    {
        // WaitForSeconds uses scaled time, so the hide waits on Time.timeScale.
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
