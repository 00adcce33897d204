/*
 * Acts as a single-use refill point. Each frame it checks whether the hero is within 3 units, and
 * while that holds before use it sets isMayFire and shows the tsWord prompt; otherwise it hides
 * the prompt. A CTR_TALK event received while isMayFire is set restores the hero's hp and mp to
 * their maximums, dispatches the change events, attaches an effect to the hero and sets isFire.
 * After that the prompt never shows again.
 */
using UnityEngine;

using Assets.scripts.model;
using Assets.scripts.ievent;

namespace Assets.scripts.mediators
{
    public class HFMediator : GameBaseMediator
    {
        GameObject tsWord;
        bool isMayFire;
        bool isFire;
        protected override void init()
        {
            // The prompt panel is created once and kept at alpha 0 until the hero comes in range.
            tsWord = CreatUI.getInstance().creatPanel("ui/tsWord", "UI Root/Camera");
            tsWord.GetComponent<UIPanel>().alpha = 0;
           
            // Removed again in OnDestroy.
            Dispatcher.getInstance().addEventListener(Assets.scripts.@global.GlobalEvent.CTR_TALK,talkHandler);
            
        }

        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(Assets.scripts.@global.GlobalEvent.CTR_TALK, talkHandler);
          
        }

        private void talkHandler(GEvent evt)
        {
            if (isMayFire && !isFire)
            {
                isFire = true;
                // hp is set on the ActionMediator first and then copied into heroVO.hp, so both
                // hold maxHp.
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp = GamePorxy.getInstance().heroVO.maxHp;
                GamePorxy.getInstance().heroVO.hp = GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp;
                GamePorxy.getInstance().heroVO.mp = GamePorxy.getInstance().heroVO.maxMp;
                Dispatcher.getInstance().dispatchEvent(Assets.scripts.@global.GlobalEvent.CHANGE_HP);
                Dispatcher.getInstance().dispatchEvent(Assets.scripts.@global.GlobalEvent.CHANGE_MP);

                GameObject skill = CreatUI.getInstance().creatObj("skill/skill3/skill3over", GamePorxy.getInstance().myHero.transform);
                skill.transform.localPosition = new Vector3(0, 1, 0);
                skill.transform.parent = GamePorxy.getInstance().myHero.transform;
                skill.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }


        protected override void gameUpdate()
        {
           
            // Once isFire is true, this takes the else branch every frame and calls remove on the
            // prompt each time.
            if ( (transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 3 && !isFire)
            {
                isMayFire = true;
                tsWord.GetComponent<TSWordMediator>().show(8);
               
            }
            else
            {
                isMayFire = false;
                tsWord.GetComponent<TSWordMediator>().remove();
            }
        }
    }
}
