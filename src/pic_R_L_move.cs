/*
 * A sliding lock panel: up to five sliders under "op" each move sideways between numbered stops on
 * click, and the panel opens once every slider in use sits on its answer stop. Start finds the
 * sliders, hooks clicks to Click1(GameObject) and places each at its starting stop. Each click
 * steps that slider's lock value back and forth, and changePassWord moves it and compares all
 * locks with the answers. The panel scales and fades in on enable, and clicking the panel's own
 * root scales it out and deactivates it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class pic_R_L_move : baseGuizi
{
    private Transform btn_return;
    private Transform showItemGet;
    private Transform item1;
    private Transform openRoot;

    /// <summary>
    /// Sliders found under "op/1" to "op/5"; a missing child stays null and gets no handler.
    /// </summary>
    private Transform item_btn1;
    private Transform item_btn2;
    private Transform item_btn3;
    private Transform item_btn4;
    private Transform item_btn5;

    /// <summary>
    /// Only lock1 up to lockN, with N equal to btnCount, are compared with their answers; a
    /// btnCount outside 1 to 5 never opens the panel.
    /// </summary>
    public int btnCount;
    public int levelCount;

    /// <summary>
    /// Current stop index of each slider, and its starting stop as set on the component; it moves
    /// within 0 to levelCount - 1.
    /// </summary>
    public int lock1;
    public int lock2;
    public int lock3;
    public int lock4;
    public int lock5;

    /// <summary>
    /// Local X of stops 0 to 3; any other stop index moves the slider to X = 0.
    /// </summary>
    public float targetPos1;
    public float targetPos2;
    public float targetPos3;
    public float targetPos4;

    public int ans1;
    public int ans2;
    public int ans3;
    public int ans4;
    public int ans5;

    Transform Mask;
    /// <summary>
    /// Set on the first full match; after that changePassWord returns at once, so sliders stop
    /// moving and onOpen is not called again.
    /// </summary>
    private bool isOpen = false;

    /// <summary>
    /// Per-slider direction: true while the stop index is counting down.
    /// </summary>
    private bool up1 = false;
    private bool up2 = false;
    private bool up3 = false;
    private bool up4 = false;
    private bool up5 = false;

    private Transform mask2;

    void Start()
    {
        item_btn1 = transform.Find("op/1");
        item_btn2 = transform.Find("op/2");
        item_btn3 = transform.Find("op/3");
        item_btn4 = transform.Find("op/4");
        item_btn5 = transform.Find("op/5");

        openRoot = transform.Find("openRoot");

        // The root itself serves as the backdrop, so Click1(Transform) only acts when handed the
        // root.
        Mask = transform;
        NewEventInterface.AddOnEvent(Mask, Click1, "onClick");

        // changePassWord also runs the answer check, so a starting layout that already matches
        // opens the panel during Start.
        if (item_btn1 != null)
        {
            EventInterface.AddOnEvent(item_btn1.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn1.gameObject, lock1);
        }
        if (item_btn2 != null)
        {
            EventInterface.AddOnEvent(item_btn2.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn2.gameObject, lock2);
        }
        else
        {
            item_btn2?.gameObject.SetActive(false);
        }
        if (item_btn3 != null)
        {
            EventInterface.AddOnEvent(item_btn3.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn3.gameObject, lock3);
        }
        else {
            item_btn3?.gameObject.SetActive(false);
        }
        if (item_btn4 != null)
        {
            EventInterface.AddOnEvent(item_btn4.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn4.gameObject, lock4);
        }
        else {
            item_btn4?.gameObject.SetActive(false);
        }
        if (item_btn5 != null)
        {
            EventInterface.AddOnEvent(item_btn5.gameObject, gameObject, "Click1", "onClick");
            changePassWord(item_btn5.gameObject, lock5);
        }
        else
        {
            item_btn5?.gameObject.SetActive(false);
        }

        mask2 = transform.Find("Image");
        if (mask2 != null)
        {
            NewEventInterface.AddOnEvent(mask2, Click1, "onClick");
        }

    }

    /// <summary>
    /// Closes the panel: scale shrinks to 0 with a back-in ease while the Image alpha fades to 0.
    /// </summary>
    public void Click1(Transform tr)
    {
        if (tr == Mask)
        {
            // Deactivation sits in OnKill, so it runs when the scale tween ends or is killed.
            transform.DOScale(0f, 0.4f).SetEase(Ease.InBack).OnKill(delegate {
                    transform.gameObject.SetActive(false);
                });
            transform.GetComponent<Image>().DOFade(0, 0.35f);
           
        }
    }

    private void OnEnable()
    {
        base.OnEnable();
        // Zero-length tweens snap scale and alpha to 0 first, so every enable plays the same
        // grow-in and fade to 0.7 alpha from nothing.
        transform.DOScale(0f, 0f);
        transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);

        transform.GetComponent<Image>().DOFade(0f, 0f);
        transform.GetComponent<Image>().DOFade(0.7f, 0.5f);

    }



    /// <summary>
    /// Steps the clicked slider one stop and ping-pongs at both ends. With levelCount 4 and a start
    /// of 0, clicks give 1, 2, 3, then 4 hits levelCount and becomes 2 going down, then 1, 0, then
    /// -1 becomes 1 going up.
    /// </summary>
    public void Click1(GameObject go)
    {
        Transform tr = go.transform;

        if (tr == item_btn1)
        {
        
            if(up1==true){
                lock1 -= 1;
                if(lock1 == -1){
                    lock1 = 1;
                    up1 = false;
                }
            }
            else{
                lock1 += 1;
                // levelCount must be at least 2 for the bounce to land back in range; a lock set
                // at or above levelCount at start never equals it and keeps rising.
                if(lock1 == levelCount){
                    lock1 = levelCount-2;
                    up1 = true;
                }
            }
            changePassWord(go, lock1);
        }
        else if (tr == item_btn2)
        {
                
            if(up2==true){
                lock2 -= 1;
                if(lock2 == -1){
                    lock2 = 1;
                    up2 = false;
                }
            }
            else{
                lock2 += 1;
                if(lock2 == levelCount){
                    lock2 = levelCount-2;
                    up2 = true;
                }
            }

            changePassWord(go, lock2);
        }
        else if (tr == item_btn3)
        {
         
            if(up3==true){
                lock3 -= 1;
                if(lock3 == -1){
                    lock3 = 1;
                    up3 = false;
                }
            }
            else{
                lock3 += 1;
                if(lock3 == levelCount){
                    lock3 = levelCount-2;
                    up3 = true;
                }
            }

            changePassWord(go, lock3);
        }
        else if (tr == item_btn4)
        {
            if (up4 == true)
            {
                lock4 -= 1;
                if (lock4 == -1)
                {
                    lock4 = 1;
                    up4 = false;
                }
            }
            else {
                lock4 += 1;
                if (lock4 == levelCount)
                {
                    lock4 = levelCount - 2;
                    up4 = true;
                }
            }

            changePassWord(go, lock4);
        }
        else if (tr == item_btn5)
        {
            if(up5==true){
                lock5 -= 1;
                if(lock5 == -1){
                    lock5 = 1;
                    up5 = false;
                }
            }
            else{
                lock5 += 1;
                if(lock5 == levelCount){
                    lock5 = levelCount-2;
                    up5 = true;
                }
            }
            changePassWord(go, lock5);
        }
    }

    /// <summary>
    /// Moves one slider to the X of stop numb over 0.3 s, plays the click sound, and opens the
    /// panel when every lock in use equals its answer.
    /// </summary>
    private void changePassWord( GameObject go, int numb ){
   
        if( isOpen == true )
            return;
        float tarPos = 0;
        switch(numb){
            case 0:
                tarPos = targetPos1;
                break;
            case 1:
                tarPos = targetPos2;
                break;
            case 2:
                tarPos = targetPos3;
                break;
            case 3:
                tarPos = targetPos4;
                break;
        }
        go.transform.DOLocalMoveX(tarPos, 0.3f);

        // Plays on every call, including the placement calls made in Start.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // isOpen is set right after onOpen, which blocks any further moves.
                if(btnCount==1){
                    if( lock1 == ans1 ){
                        onOpen();
                        isOpen = true;
                    }
                }else if(btnCount==2){
                    if( lock1 == ans1 && lock2 == ans2 ){
                        onOpen();
                        isOpen = true;
                    }
                }else if(btnCount==3){
                    if( lock1 == ans1 && lock2 == ans2 && lock3 == ans3 ){
                        onOpen();
                        isOpen = true;
                    }
                }else if(btnCount==4){
                    if( lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4){
                        onOpen();
                        isOpen = true;
                    }
                }else if(btnCount==5){
                    if( lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4 && lock5 == ans5){
                        onOpen();
                        isOpen = true;
                    }
                }
    }
}
