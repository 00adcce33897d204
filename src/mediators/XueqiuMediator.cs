using UnityEngine;
using Assets.scripts.model;
using Assets.scripts.ievent;
using Assets.scripts.@global;

namespace Assets.scripts.mediators
{
	public class XueqiuMediator : GameBaseMediator
	{
		public bool isleft = true;
		
		private bool isMove;
		
		protected override void gameUpdate ()
		{
			if(isMove == false){
				
				// Triggers when the hero is within 25 units and the snowball is less than 10 units
				// above the hero. The 5000 push is added once.
				if((transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 25f && (transform.position.y - GamePorxy.getInstance().myHero.transform.position.y) < 10){

					isMove = true;

					if(isleft == true){


						GetComponent<Rigidbody2D>().AddForce(Vector3.left * 5000f);
					}else{


						GetComponent<Rigidbody2D>().AddForce(Vector3.right * 5000f);
					}
				}
			}
		}
		
		private void remove(GameObject obj){
			
			Destroy(gameObject);
		}
	}
}
