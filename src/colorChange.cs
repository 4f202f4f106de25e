/*
 * On every enable, shows whichever of changeImage and spr are set. Each one's alpha snaps to
 * startValue and fades to EndValue over time seconds, and onOpen is called when each fade ends, so
 * onOpen runs twice when both are set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class colorChange : baseGuizi
{
    public Image changeImage;
    public SpriteRenderer spr;
    public float time;
    public float startValue;
    public float EndValue;

    void OnEnable()
    {
        base.OnEnable();
        if (changeImage != null)
        {
            changeImage.transform.gameObject.SetActive(true);
            changeImage.DOFade(startValue, 0);
            changeImage.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }
        if (spr != null)
        {
            spr.transform.gameObject.SetActive(true);
            spr.DOFade(startValue, 0);
            spr.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }
    }
    // Update is called once per frame
    void Update ()
	{
	
	}
}
