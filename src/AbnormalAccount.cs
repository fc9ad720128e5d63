/*
 * Showing this page pauses all time-scaled game updates by setting the time scale to zero; its
 * other overrides do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class AbnormalAccount : UIManagerController
{
   public  override void Close()
    {
        
    }

    public override void Refresh()
    {
       
    }

    public override void ShowPage()
    {
        Time.timeScale = 0;
    }
}
