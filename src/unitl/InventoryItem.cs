/*
 * Drag-and-drop slot holding a skill: dropping it on another slot swaps the two sprites and skill
 * ids and raises CHANGE_SKILL, and the dragged slot always snaps back to the spot it had at Start,
 * so slots never move, only their contents.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.global;

namespace Assets.scripts.unitl
{
    class InventoryItem : UIDragDropItem
    {
        public UnityEngine.Vector3 pos;
        public int skillId;


        // Use this for initialization
        void Start()
        {
            pos = transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {

            // A skillId of 0 marks an empty slot, which cannot be dragged until a skill is swapped
            // in.
            if(skillId== 0)
            {
                GetComponent<InventoryItem>().interactable = false;
            }else
            {
                GetComponent<InventoryItem>().interactable = true;
            }

        }



        protected override void OnDragDropStart()
        {
            base.OnDragDropStart();
            // Raising depth from 20 to 22 draws the dragged sprite above the other slots; release
            // restores 20.
            GetComponent<UISprite>().depth = 22;



        }
        protected override void OnDragDropRelease(UnityEngine.GameObject surface)
        {
            base.OnDragDropRelease(surface);
            GetComponent<UISprite>().depth = 20;

            // Only another slot counts; a drop on empty space or on itself changes nothing before
            // the snap back.
            if (surface != null && surface.GetComponent<InventoryItem>() && surface != gameObject)
            {

                string spriteName = surface.GetComponent<UISprite>().spriteName;
                surface.GetComponent<UISprite>().spriteName = GetComponent<UISprite>().spriteName;
                GetComponent<UISprite>().spriteName = spriteName;

                int skillId1 = surface.GetComponent<InventoryItem>().skillId;
                surface.GetComponent<InventoryItem>().skillId = skillId;
                skillId = skillId1;

                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_SKILL);

            }
            transform.localPosition = pos;


        }
    }
}
