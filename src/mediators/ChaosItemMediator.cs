/*
 * A collectible that, three seconds after it starts, stops colliding physically, ignores gravity
 * and flies toward the hero every tick. Within 0.5 units of the hero it pays out once and destroys
 * itself. A dropItemId of 0 adds 5 points, saves them, dispatches CHANGE_CHAOS and plays a sound
 * at the hero. Any other id unlocks one equipment slot, saves it and opens an item panel.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.global;

namespace Assets.scripts.mediators
{
    public class ChaosItemMediator: GameBaseMediator
    {
        private float speed = 50;

        private bool isMove;

        private Vector3 tar;

        public int dropItemId = 0;

        protected override void init()
        {
            // The delay is counted by the base class's invoke timers, which pass a null object to
            // startHandler.
            invoke(startHandler, 3);
        }

        public void OnDestroy()
        {
        }

        private void startHandler(GameObject obj)
        {
            isMove = true;
            // As a zero-gravity trigger, the item passes through obstacles and moves only by the
            // position update in gameUpdate.
            this.GetComponent<CircleCollider2D>().isTrigger = true;
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
        }

        protected override void gameUpdate()
        {
            if(isMove)
            {
                tar = GamePorxy.getInstance().myHero.transform.position;
                Vector3 dir = tar - this.transform.position;
                this.transform.position += dir.normalized * speed * Time.deltaTime;
                if (Vector3.Distance(tar,this.transform.position)<0.5f)
                {
                    isMove = false;
                    if(dropItemId==0)
                    {
                        GamePorxy.getInstance().heroVO.point += 5;
                        GamePorxy.getInstance().savePoint();
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_CHAOS);
                        CreatUI.getInstance().creatObj("sounds/addChaosSound",GamePorxy.getInstance().myHero.transform);
                    }
                    else
                    {
                        // Ids are 1-based, so id 3 sets slot 2.
                        GamePorxy.getInstance().heroVO.equipFS[dropItemId - 1] = 1;
                        GamePorxy.getInstance().saveEquipData();
                        CreatUI.getInstance().creatPanel("ui/ItemPanel", "UI Root/Camera").GetComponent<ItemUIMediator>().setMsg(dropItemId);
                    }
                 
                    Destroy(this.gameObject);
                }
            }
        }

        
    }
}
