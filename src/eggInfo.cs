/*
 * Controls one egg slot: its Spine skeleton and hammer animations, its broken flag and the reward
 * it shows. EggPanel calls Choose to highlight it, Break to hit it with a reward, and Reset
 * between rounds. Break also stores the slot's next quality in DataManager, which Reset reads back
 * to pick the skin and label. A Spine event during the hit runs HandleEvent to show the reward.
 */
using System;
using UnityEngine;

public class eggInfo {
    private int id;
    public bool broken;
    private int eggquality;
    private rewardInfo reward;
    private itemRewardPanel itemreward;
    private SkeletonAnimation skeleton;
    private SkeletonAnimation hammer;
    private Transform transform;
    private bool init;
    public eggInfo() {
    }
    public void Init(Transform trans, int eggid) {
        id = eggid;
        transform = trans;
        skeleton = trans.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        hammer = trans.FindChild("hammer").GetComponent<SkeletonAnimation>();
    }
    /// <summary>
    /// Rewards with count 0 show nothing. A cat reward is granted with the true flag and its lv,
    /// and EggPanel's pause is lifted.
    /// </summary>
    void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
        if (reward.count != 0) {
            itemreward = UIControl.GetInstance().InitRewardItem(transform.parent.parent.FindChild("ItemPanel"), transform.position, reward, eggquality);
            if (reward.type == RewardType.CAT) {
                DataManager.GetInstance().GetReward(reward.type, reward.targetid, reward.count, true, reward.lv);
                EggPanel.GetInstance().pause = false;
            }
            SoundManager.GetInstance().PlaySound("openEggs");
        }
        hammer.transform.gameObject.SetActive(false);
    }
    public void SetAnimation(string animation, bool loop) {
        skeleton.state.SetAnimation(0, animation, loop);
    }
    public void AddAnimation(string animation, float delay) {
        skeleton.state.AddAnimation(0, animation, true, delay);
    }
    public void Choose(bool b) {
        if (b) {
            SetAnimation("select", true);
        } else {
            if (!broken)
                SetAnimation("idle", true);
        }
        hammer.transform.gameObject.SetActive(b);
    }
    /// <summary>
    /// Sets the skin from the slot's saved quality 1, 2 or 3. An egg broken last round plays
    /// appear, then idle after 0.7 s.
    /// </summary>
    public void Reset() {
        init = false;
        switch (DataManager.GetInstance().catsavedata.account.eggList[id - 1]) {
            case 1:
                skeleton.initialSkinName = "egg_1";
                skeleton.Initialize(true);
                break;
            case 2:
                skeleton.initialSkinName = "egg_2";
                skeleton.Initialize(true);
                break;
            case 3:
                skeleton.initialSkinName = "egg";
                skeleton.Initialize(true);
                break;
        }
        if (broken) {
            SetAnimation("appear", false);
            AddAnimation("idle", 0.7f);
        }
        broken = false;
        if (hammer.state != null) {
            hammer.state.SetAnimation(0, "idle", true);
        }
        hammer.transform.gameObject.SetActive(false);
        if (itemreward != null) {
            UnityEngine.Object.DestroyImmediate(itemreward.transform.gameObject);
            itemreward = null;
        }
        ResetEggQuality();
    }

    public void ResetEggQuality() {
        eggquality = DataManager.GetInstance().catsavedata.account.eggList[id - 1];
        transform.FindChild("Label").GetComponent<UILabel>().text = "品质" + DataManager.GetInstance().catsavedata.account.eggList[id - 1];
    }
    public void Break(rewardInfo info) {
        // Rolls 1 to 100: 1-15 gives quality 3, 16-40 gives 2, and the rest gives 1 (15%, 25%,
        // 60%). A 3 drops to 2 once the list holds as many 3s as GetMaxGoldEgg allows; for
        // example, with a cap of 2 and two 3s held, roll 10 gives 2.
        int roll = UnityEngine.Random.Range(1, 101);
        int eggQua = 1;
        if (roll <= 15) {
            eggQua = 3;
        } else if (roll <= 40) {
            eggQua = 2;
        }
        if (eggQua == 3) {
            int goldEggs = 0;
            foreach (var item in DataManager.GetInstance().catsavedata.account.eggList) {
                if (item == 3) {
                    goldEggs++;
                }
            }
            if (goldEggs >= DataManager.GetInstance().GetMaxGoldEgg(DataManager.GetInstance().catsavedata.account.vip)) {
                eggQua = 2;
            }
        }
        DataManager.GetInstance().SetNewEgg(id, eggQua);
        // In an eight-break, slot 8 is set to 3 when the saved list holds no 3.
        if (id == 8 && EggPanel.GetInstance().isbreaking8) {
            bool hasGoldEgg = false;
            foreach (var item in DataManager.GetInstance().catsavedata.account.eggList) {
                if (item == 3) {
                    hasGoldEgg = true;
                    break;
                }
            }
            if (!hasGoldEgg) {
                DataManager.GetInstance().SetNewEgg(id, 3);
            }
        }
        if (info.type == RewardType.CAT) {
            // Holds EggPanel's auto timer until HandleEvent clears the pause.
            EggPanel.GetInstance().pause = true;
        }
        if (!init) {
            skeleton.state.Event += HandleEvent;
            init = true;
        }

        broken = true;
        // Stored before the animations start, since HandleEvent reads it when the hit animation's
        // event fires.
        reward = info;
        hammer.state.SetAnimation(0, "attack", false);
        SetAnimation("hit", false);
        AddAnimation("idle2", 1f);
    }
}
