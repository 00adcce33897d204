/*
 * Waits until the hero comes within 10 units, then drains green and blue from its sprite colour
 * each frame. Once green reaches zero, it spawns the skill_10 effect in its place and destroys
 * itself. isFire is the only state and is never reset, because the object is gone after it fires.
 */
using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.control;
///毒筒
namespace Assets.scripts.mediators
{
    public class DutongMediator : GameBaseMediator
    {
        private bool isFire;
       
        protected override void gameUpdate()
        {
            if (!isFire)
            {
                if ((transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 10)
                {
                    isFire = true;

                }
            }
            else
            {
                // Subtracting 0.5 per second means green falling from 1.0 to 0 takes about two
                // seconds, leaving only red and alpha.
                this.GetComponent<SpriteRenderer>().color -= new Color(0, 0.5f * Time.deltaTime, 0.5f * Time.deltaTime, 0);
                if (this.GetComponent<SpriteRenderer>().color.g <= 0)
                {
                    GameObject skill = CreatUI.getInstance().creatObj("skill/skill_10", this.transform.parent);
                    skill.transform.position = this.transform.position;
                    skill.transform.localScale = new Vector3(3, 3, 3);
                    skill.name = "mSkill_10";
                    GameObject.Destroy(this.gameObject);
                }
            }
        }

        private void remove(GameObject obj)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
