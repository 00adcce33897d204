/*
 * Moves back and forth between startPos and endPos at speed, turning round within 1 unit of either
 * end. It carries the hero by making the hero its child while the hero stands on top.
 */
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.mediators
{
	public class MoveFloorMediator:GameBaseMediator
	{
		public Vector3 startPos;

		public Vector3 endPos;

		private Vector3 offSet;

		public float speed = 5f;

		public bool isGoEnd = true;

		protected override void init ()
		{
			offSet = endPos - startPos;
		}

		protected override void gameUpdate ()
		{
			if (this.isGoEnd) {
				// Starts from wherever it sits, not from startPos; only the direction of offSet
				// sets the path.
				this.transform.localPosition += offSet.normalized * speed * Time.deltaTime;
				if (Vector3.Distance (endPos, this.transform.localPosition) < 1) {
					isGoEnd = false;
					return;
				}
			} else {
				this.transform.localPosition -= offSet.normalized * speed * Time.deltaTime;
				if (Vector3.Distance (startPos, this.transform.localPosition) < 1) {
					isGoEnd = true;
				}
			}
		}



		protected void OnCollisionStay2D (Collision2D coll)
		{
			if (coll.gameObject == GamePorxy.getInstance ().myHero.gameObject && coll.contacts [0].normal.y < 0) {
				GamePorxy.getInstance ().myHero.transform.parent = this.transform;
			}
		}

		protected void OnCollisionExit2D (Collision2D coll)
		{
			if (coll.gameObject == GamePorxy.getInstance ().myHero.gameObject) {
				// When the hero leaves, it goes back under the main camera's parent.
				GamePorxy.getInstance ().myHero.transform.parent = Camera.main.transform.parent;
			}
		}
	}
}
