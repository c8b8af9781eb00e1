/*
 * Drives one level button's UI. Init binds the star objects, the labels and the dark overlay under
 * a given Transform, and sets the tip number from the object's name. SetStar paints the
 * personality backdrop, the label and the lit stars, and SetActive toggles the locked overlay.
 * Init must run before SetStar or SetActive, and fightlevelinfo must be set before SetStar is
 * called.
 */
using UnityEngine;
using Com.Game.Module;
public class levelBtn
{
    public bool hasInit;
    public FightLevelInfo fightlevelinfo;
    public UILabel levelname;
    public UISprite headicon;
    GameObject black;
    /// <summary>
    /// Four star objects, looked up as starlight/1 to starlight/4.
    /// </summary>
    public GameObject[] starLight = new GameObject[4];
    Transform transform;
    public bool unlock;
    public levelBtn()
    {

    }
    public void Init(Transform trans)
    {
        // The guard makes repeated calls keep the first Transform.
        if (!hasInit)
        {
            hasInit = true;
        }
        else
        {
            return;
        }
        transform = trans;
        for (int i = 0; i < starLight.Length; ++i)
        {
            starLight[i] = trans.FindChild("starlight").FindChild((i + 1) + "").gameObject;
        }

        levelname = trans.FindChild("bg").FindChild("levelname").GetComponent<UILabel>();
        headicon = trans.FindChild("bg").FindChild("headicon").GetComponent<UISprite>();
        black = trans.FindChild("black").gameObject;
        UILabel tipnum = transform.FindChild("bg").FindChild("tipnum").GetComponent<UILabel>();
        // Shows the last character of the object's name, with a trailing '0' shown as "10"; for
        // example, a name ending in 7 shows 7 and one ending in 0 shows 10.
        tipnum.text = transform.name[transform.name.Length - 1] == '0' ? "10" : transform.name[transform.name.Length - 1] + "";
    }

    public void SetLevelCount(){

    }
    public void SetStar(int count) {
        UISprite di =transform.FindChild("di").GetComponent<UISprite>();
        UILabel label = transform.FindChild("bg/personal").GetComponent<UILabel>();
        // A personality not listed here keeps the previous sprite and label, and RANDOM takes the
        // NONE colour.
        switch (fightlevelinfo.personality)
        {
            case Personality.BEAUTIFUL: 
                di.spriteName = "xiaoguanqia_meili";
                label.text = "美丽";
                label.color = GameManager.GetPersonalityColor32(Personality.BEAUTIFUL);
                break;
            case Personality.CLEVER:
                di.spriteName = "xiaoguanqia_congming"; 
                label.text = "聪明";
                label.color = GameManager.GetPersonalityColor32(Personality.CLEVER);
                break;
            case Personality.CUTE:
                di.spriteName = "xiaoguanqia_keai";
                label.text = "可爱";
                label.color = GameManager.GetPersonalityColor32(Personality.CUTE);
                break;
            case Personality.HANDSOME: 
                di.spriteName = "xiaoguanqia_shuaiqi";
                label.text = "帅气";
                label.color = GameManager.GetPersonalityColor32(Personality.HANDSOME);
                break;
            case Personality.MEEK: 
                di.spriteName = "xiaoguanqia_wenshun";
                label.text = "温顺";
                label.color = GameManager.GetPersonalityColor32(Personality.MEEK);
                break;
            case Personality.RANDOM: 
                di.spriteName = "quanneng_2";
                label.text = "错误";
                label.color = GameManager.GetPersonalityColor32(Personality.NONE);
                break;
        }


        // Lights the first count stars: a count of 2 turns stars 1 and 2 on and stars 3 and 4 off,
        // and any count of 4 or more lights all of them.
        for (int i = 0; i < starLight.Length; ++i)
        {
            if (i < count)
            {
                starLight[i].SetActive(true);
            }
            else
            {
                starLight[i].SetActive(false);
            }
        }
    }
    public void SetActive(bool b) {

        UISprite di = transform.FindChild("di").GetComponent<UISprite>();
        // unlock mirrors b, and the black overlay is shown only while the level is locked.
        unlock = b;
        black.SetActive(!b);
    }

}
