/*
 * Flies a "+N" red-packet label from the confirm button's saved position to the red-packet icon in
 * the navigation bar, fading it as it nears. When it arrives it refreshes the Navigation page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HBADDAnimator : UIManagerController
{
    public RectTransform target;
    public RectTransform thisRect;

    private Vector2 target_Pos;
    public Vector2 star_Pos;
    public float MaxDir;
    public Text showT;
    public Image showI;

    IEnumerator MoveTarget()
    {
        while (Vector3.Distance(thisRect.position, target_Pos) > 0.1f)
        {
            // The step is a fraction of the remaining gap, so movement slows as it closes. At 60
            // fps, 0.7 * deltaTime closes about 1.2% of the gap per frame.
            thisRect.position = Vector3.Lerp(thisRect.position, target_Pos, 0.7f * Time.deltaTime);
            float distance = Vector3.Distance(thisRect.position, target_Pos);
            // The alpha runs from 2 at the start to 1 halfway and 0 at the target. Colour alpha
            // above 1 displays as opaque, so fading only shows over the second half.
            float alpha = distance / (MaxDir / 2);
            // Navigation is refreshed on every frame while the label is within 0.13 of the target,
            // before the loop stops below 0.1.
            if (Vector3.Distance(thisRect.position, target_Pos) < 0.13f)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
                alpha = 0;
            }
            showT.color = new Color(1f, 1f, 1f, alpha);
            showI.color = new Color(1f, 1f, 1f, alpha);


            yield return null;
        }
    }

    public override void Close()
    {

    }

    public override void Refresh()
    {
        showT.text = "+ " + SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveHB;
        showI.color = Color.white;


        // Requires the Navigation page under Canvas at this exact path; otherwise Find returns
        // null and GetComponent throws.
        target = GameObject.Find("Canvas/Navigation(Clone)/NavigationUP/RedPage").GetComponent<RectTransform>();
        // The fly-in starts where the confirm page saved its button's position.
        star_Pos = SingletonMonoManager<GameDataManager>.Instance.AddHBYBStartPos;
        target_Pos = target.position;
        thisRect.position = star_Pos;
        // The full start-to-target distance, used as the base for the fade.
        MaxDir = Vector3.Distance(star_Pos, target_Pos);


        StartCoroutine(MoveTarget());
    }

    public override void ShowPage()
    {
        Refresh();
    }
}
