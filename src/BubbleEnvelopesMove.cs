/*
 * Makes a bubble UI element drift forever between random points in the upper part of the screen,
 * moving 40 units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleEnvelopesMove : MonoBehaviour
{
    public static System.Action<float> OpenPageButton_Action;

    RectTransform tran;
    RectTransform parenttran;
    Vector2 screenTargetPos;
    Vector2 uiTargetPos;
    void Start()
    {
        tran = transform.GetComponent<RectTransform>();
        parenttran = transform.parent.GetComponent<RectTransform>();
        StartCoroutine("BubbleMove");
    }

    IEnumerator BubbleMove()
    {
        while (true)
        {
            // A zero target means none has been picked yet, so the first frame chooses one. A new
            // target is picked whenever the bubble comes within 2 units.
            if (uiTargetPos == Vector2.zero || Vector2.Distance(tran.anchoredPosition, uiTargetPos) <= 2)
            {
                uiTargetPos = GetTargetPos();
            }
            tran.anchoredPosition = Vector2.MoveTowards(tran.anchoredPosition, uiTargetPos, 40 * Time.deltaTime);
            yield return null;
        }
    }

    public Vector2 GetTargetPos()
    {
        // The y range runs from the full height down to height / 3.4. For example, a 1920-pixel
        // screen gives y between about 565 and 1920. The integer x range excludes Screen.width.
        screenTargetPos = new Vector2(Random.Range(0, Screen.width), Random.Range(Screen.height, Screen.height / 3.4f));
       // Converts the screen point into the parent's local space so it can be assigned as an
       // anchoredPosition.
       RectTransformUtility.ScreenPointToLocalPointInRectangle(parenttran, screenTargetPos, Camera.main, out Vector2 uiPos);
        return uiPos;
    }

}
