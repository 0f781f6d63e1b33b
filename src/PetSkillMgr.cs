/*
 * Keeps a skill button in sync with the special skill of the equipped pet whose BagIndex is 0.
 * Start hides the button and wires the icon click, which casts that skill unless the player is in
 * a safe region or the skill is still cooling down. ManualUpdate repeats the pet lookup every
 * frame. It hides the button when no skill id above 0 is found, updates the cooldown display, and
 * reloads the icon when the button is hidden or the skill id has changed.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

public class PetSkillMgr : ManualUpdateBehaviour
{
    public GameObject SkillBtn;
    public GSkillIcon skillIcon;
    private MagicInfoVO magicData;
    protected override void Start()
	{
		base.Start();
        SkillBtn.SetActive(false);
        skillIcon.StillIcon.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler(delegate(object go, AldaRix.GameEngine.MouseEvent state)
		{
			if (Global.IsInSafeRegion)
			{
				return;
			}
            // The click path gets the skill id from GetJueJi(false), not from the equipped-pet
            // lookup used in ManualUpdate, and returns early on any remaining cooldown ticks.
            long time = SkillManager.GetSkillCoolDownTicks(PetStarVO.GetJueJi(false));
            if (time > 0)
            {
                return;
            }
            PlayZone.GetInstance().scene.ExternalSkillAttack(PetStarVO.GetJueJi(false),true, true);
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // -1 stands for no equipped pet, and it is still passed to the cooldown check below.
        int jueji = -1;
        if(Global.Data!=null&&Global.Data.equipPet!=null&&Global.Data.equipPet.Count>0)
        {
           GoodsData goodsData = null;
           for (var i = 0; i < Global.Data.equipPet.Count; ++i)
           {
               GoodsData tempData = Global.Data.equipPet[i];
               if (tempData.BagIndex == 0)
               {
                   goodsData = tempData;
                   break;
               }
           }
           if(goodsData!=null)
           {
               jueji =PetStarVO.GetJueJi(goodsData.GoodsID,goodsData.AppendPropLev);
           }
        }
        if (SkillManager.SkillCoolDown(jueji))
        {
            skillIcon.IsCooldown = false;
        }
        else
            skillIcon.StopCoolDown(); 
    }
    public override void ManualUpdate()
    {
        int jueji = -1;
        if (Global.Data != null && Global.Data.equipPet != null && Global.Data.equipPet.Count > 0)
        {
            GoodsData goodsData = null;
            for (var i = 0; i < Global.Data.equipPet.Count; ++i)
            {
                GoodsData tempData = Global.Data.equipPet[i];
                if (tempData!=null&&tempData.BagIndex == 0)
                {
                    goodsData = tempData;
                    break;
                }
            }
            if (goodsData != null)
            {
                jueji = PetStarVO.GetJueJi(goodsData.GoodsID,goodsData.AppendPropLev);
            }
        }
        // Ids of 0 or below count as no skill, and the button is hidden.
        if (jueji>0)
        {
            if (SkillManager.SkillCoolDown(jueji))
            {
                // When the check reports cooldown, a positive tick count restarts the cooldown
                // display from that count, and zero or less stops it.
                long time = SkillManager.GetSkillCoolDownTicks(jueji);
                if (time > 0)
                    skillIcon.MyStart(time, false);
                else
                    skillIcon.StopCoolDown();
            }
            else if (!SkillBtn.activeSelf ||( (magicData!=null)&& magicData.ID!=jueji))
            {
                skillIcon.TagCode = jueji;
                magicData = ConfigVO<MagicInfoVO>.Instance.GetData(jueji);
                skillIcon.BodyURL = PathUtils.GetSkillIconString(magicData);
                if (!SkillBtn.activeSelf)
                {
                    SkillBtn.SetActive(true);
                }
            }
           
        }
        else
        {
            if (SkillBtn.activeSelf)
            {
                SkillBtn.SetActive(false);
            }
            
        }
    }
   
}
