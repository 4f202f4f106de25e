/*
 * Slides the info panel in when the about button is clicked and back to its starting position when
 * its close button is clicked, hiding it once the slide-out tween ends.
 */
using DG.Tweening;
using LitJson;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class showGX : MonoBehaviour
{
    private Transform root;
    private Transform closeBtn;
    private Transform about_btn;

    private Vector3 startPOS;

    /// <summary>
    /// Ignores repeated close clicks while the slide-out tween is still running.
    /// </summary>
    private bool isClick = false;
    void Start()
    {
        root = transform.Find("gx");
        closeBtn = root.Find("closeBtn");
        about_btn = transform.Find("about_btn");

        NewEventInterface.AddOnEvent(closeBtn, Click11);
        NewEventInterface.AddOnEvent(about_btn, Click11);

        startPOS = root.localPosition;
    }

    private void Click11(Transform tr)
    {
        if (tr == about_btn)
        {
            root.gameObject.SetActive(true);
            root.DOLocalMoveX(28 , 0.5f).SetEase(Ease.OutBack);
        }
        else if (tr == closeBtn)
        {
            if (isClick)
                return;
            isClick = true;
            // OnKill runs both when the tween finishes and when it is killed, so either way the
            // panel is hidden and closing works again.
            root.DOLocalMoveX(startPOS.x, 0.5f).SetEase(Ease.InBack).OnKill(delegate () {
                root.gameObject.SetActive(false);
                isClick = false;
            });
        }
    }

}
