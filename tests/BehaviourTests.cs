using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BehaviourTests : GameTest
{
    const string Room = "Canvas_scene/PanelRoot/scene27";

    public BehaviourTests()
    {
        Engine.LoadScene("game");
        Engine.Run(1.5f);
    }

    // As a room carries it: an object under the shown room with its children, fields set before it wakes.
    static T Put<T>(string name, Action<T> set, params string[] children) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(Find(Room).transform, false);
        foreach (string c in children) go.transform.Find(c);
        var t = (T)go.AddComponent(typeof(T));
        set?.Invoke(t);
        go.SetActive(true);
        Engine.Step();
        return t;
    }

    [Fact]
    public void BtnClickAndBtnClickCForwardTapsToThePuzzle()
    {
        Put<change_color_g5>("g5", p =>
        {
            p.Answerstr = "1";
            p.transform.Find("dianLiangRoot/3").gameObject.SetActive(false);
            p.transform.Find("dianLiangRoot/5").gameObject.SetActive(false);
        }, "btns/3", "btns/5");
        Find(Room + "/g5/btns/3").AddComponent(typeof(btnClick));
        Find(Room + "/g5/btns/5").AddComponent(typeof(btnClick_c));
        Engine.Step();
        Engine.Click(Room + "/g5/btns/3");
        Assert.NotNull(Find(Room + "/g5/dianLiangRoot/3"));
        Assert.Null(Find(Room + "/g5/dianLiangRoot/5"));
        Engine.Click(Room + "/g5/btns/5");
        Assert.NotNull(Find(Room + "/g5/dianLiangRoot/5"));
    }

    [Fact]
    public void DeleItemFadesItsLabelThenRemovesIt()
    {
        Text label = Put<deleItem>("toast", null).GetComponent<Text>();
        Engine.Run(2);
        Assert.InRange(label.color.a, 0.4f, 0.6f);
        Engine.Run(2.1f);
        Assert.Null(Find(Room + "/toast"));
    }

    [Fact]
    public void JianceOpensTheBuyTipAfterItsTime()
    {
        Put<jianceScript>("jiance", j => j.time = 5);
        Engine.Run(4.5f);
        Assert.Null(Find("Canvas_ui/Root/BuyTip(Clone)"));
        Engine.Run(0.7f);
        Assert.NotNull(Find("Canvas_ui/Root/BuyTip(Clone)"));
    }

    [Fact]
    public void RandomChangeShowsTheRolledVariantAndRandomShowTipOneItem()
    {
        int rolled = PlayerPrefs.GetInt("rundom_numb", -1);
        Put<randomChange>("variants", r =>
        {
            r.randomName = "rundom_numb";
            r.allRandom = new[] { "0", "1", "2", "3" }.Select(n => r.transform.Find(n)).ToArray();
        });
        for (int i = 0; i < 4; i++)
            Assert.Equal(i == rolled, Find(Room + "/variants/" + i) != null);
        var tips = Put<randomShowTip>("tips", r => r.items = new[] { "a", "b", "c" }.Select(n => r.transform.Find(n)).ToArray());
        Assert.Single(tips.items, t => t.gameObject.activeSelf);
    }

    [Fact]
    public void ReturnOnlyGoesBackToTheRoom()
    {
        gameSceneManager.instance.showPanel("s1_guizi1").AddComponent(typeof(returnOnly));
        Engine.Step();
        Assert.Null(Find(Room));
        Engine.Click("Canvas_scene/PanelRoot/s1_guizi1/return");
        Assert.Null(Find("Canvas_scene/PanelRoot/s1_guizi1"));
        Assert.NotNull(Find(Room));
    }

    [Fact]
    public void LeavingS7Guizi5TurnsScene7HotspotBackOn()
    {
        GameObject room = gameSceneManager.instance.showPanel("scene7");
        room.SetActive(false);
        ((scenePanel_common)room.AddComponent(typeof(scenePanel_common))).Cur_scene = 7;
        room.transform.Find("btn_10").gameObject.SetActive(false);
        room.SetActive(true);
        gameSceneManager.instance.showPanel("s7_guizi5").AddComponent(typeof(s7_guizi5_returnTalk));
        Assert.Null(Find("Canvas_scene/PanelRoot/scene7"));
        gameSceneManager.instance.lastPanel();
        Assert.NotNull(Find("Canvas_scene/PanelRoot/scene7/btn_10"));
    }

    [Fact]
    public void ShowIconShowsItsIconOnceTheDefaultDoneFlagIsSaved()
    {
        var icon = Put<showIcon>("icon", s => s.checkinfo = "", "mark");
        Assert.Null(Find(Room + "/icon/mark"));
        SQLManager.GetInstance().SaveOverGuiZi(1, 13, 13, 1);
        icon.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        Assert.NotNull(Find(Room + "/icon/mark"));
    }

    [Fact]
    public void ShowInfoTextShowsItsTextByIdOrByName()
    {
        Put<showInfoText>("label", s => s.infoID = 24);
        Put<showInfoText>("Text_证物", s => s.infoID = 24);
        Assert.Equal("打赏", TextOf(Room + "/label"));
        Assert.Equal("证物", TextOf(Room + "/Text_证物"));
    }

    [Fact]
    public void MurdererIconShowsWhenThePageEvidenceIsComplete()
    {
        var page = Put<showXiongShou>("page1", s => s.pageIndex = 1, "icon");
        GameManager.GetInstance().setEventIsOk("p1_5_指纹");
        page.gameObject.SetActive(false);
        page.gameObject.SetActive(true);
        Assert.Null(Find(Room + "/page1/icon"));
        GameManager.GetInstance().setEventIsOk("p1_7_血迹");
        page.gameObject.SetActive(false);
        page.gameObject.SetActive(true);
        Assert.NotNull(Find(Room + "/page1/icon"));
    }

    [Fact]
    public void UpdateToastRemovesItselfAfterThreeSeconds()
    {
        GameManager.GetInstance().showUpdataSJ();
        Engine.Run(2.8f);
        Assert.NotNull(Find("Canvas_ui/Root/UpdataSJ(Clone)"));
        Engine.Run(0.4f);
        Assert.Null(Find("Canvas_ui/Root/UpdataSJ(Clone)"));
    }

    [Fact]
    public void PhoneShowsItsRequestAndReturns()
    {
        gameSceneManager.instance.showPanel("Event_phone", false).AddComponent(typeof(Event_phone));
        Engine.Step();
        Assert.Equal("我需要电脑里的一个文件，通过电子邮件发给我，作为回报，我会告诉你开门密码", TextOf("Canvas_scene/PanelRoot/Event_phone/info"));
        Engine.Click("Canvas_scene/PanelRoot/Event_phone/return");
        Assert.Null(Find("Canvas_scene/PanelRoot/Event_phone"));
        Assert.NotNull(Find(Room));
    }

    [Fact]
    public void LoadingDotsAreTypedIn()
    {
        Engine.LoadScene("loading");
        Engine.Run(0.5f);
        string half = TextOf("loading/Text");
        Assert.Matches("^\\.{1,4}$", half);
        Engine.Run(0.4f);
        Assert.True(TextOf("loading/Text").Length > half.Length);
    }

    [Fact]
    public void LoopedEffectStopsAfterItsDuration()
    {
        var fx = Put<CFX_AutoStopLoopedEffect>("fx", e => { e.effectDuration = 1; e.gameObject.AddComponent(typeof(CFX_Demo_Translate)); });
        var move = fx.GetComponent<CFX_Demo_Translate>();
        Engine.Run(0.8f);
        Assert.True(move.enabled);
        Engine.Run(0.3f);
        Assert.False(move.enabled);
    }

    [Fact]
    public void RandomDirTurnsWithinItsRange()
    {
        var dir = Put<CFX_Demo_RandomDir>("dir", r => { r.min = new Vector3(10, 0, 5); r.max = new Vector3(10, 360, 5); });
        Vector3 e = dir.transform.eulerAngles;
        Assert.Equal(10, e.x);
        Assert.Equal(5, e.z);
        Assert.InRange(e.y, 0, 360);
    }

    [Fact]
    public void DecalIsRemovedAfterItsLifeTime()
    {
        Put<DecalDestroyer>("decal", d => d.lifeTime = 2);
        Engine.Run(1.8f);
        Assert.NotNull(Find(Room + "/decal"));
        Engine.Run(0.4f);
        Assert.Null(Find(Room + "/decal"));
    }

    // The hit is delivered as Unity does, a message to the particles' object.
    [Fact]
    public void ParticlesHittingAFirePutItOut()
    {
        var fire = Put<ExtinguishableFire>("fire", null);
        var water = Put<ParticleCollision>("water", null);
        var log = new StringWriter();
        Console.SetOut(log);
        water.SendMessage("OnParticleCollision", water.gameObject);
        Assert.Equal("", log.ToString());
        water.SendMessage("OnParticleCollision", fire.gameObject);
        Assert.Equal("fire is put out" + Environment.NewLine, log.ToString());
    }
}
