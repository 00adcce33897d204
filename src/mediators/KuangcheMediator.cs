/*
 * Carries the hero along a straight track. Once the hero lands on it, the collision handler
 * reparents the hero here, turns off its control and hides reQiang, and gameUpdate then moves it
 * toward endPos. While it moves, pressing the left move key raises speed to 12, pressing the right
 * key lowers it to 2, and letting go restores 6.
 */
using System;
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.model;
using UnityEngine;
using Assets.scripts.global;
using Assets.scripts.mediators;

namespace Assets.scripts.mediators
{
	public class KuangcheMediator:GameBaseMediator
	{
		private float speed = 6f;

		private bool isMove = false;

		public Vector3 startPos;

		public Vector3 endPos;

		private Vector3 offSet;

		public GameObject reQiang;

		protected override void init ()
		{
			// Only the direction of this offset is used. Each frame's step is speed * deltaTime,
			// for example 6 * 0.02 = 0.12 units.
			offSet = endPos - startPos;
		}

		protected override void gameUpdate ()
		{
			if (isMove) {
				keyDownCtr ();
				keyUpCtr ();
				this.transform.localPosition += offSet.normalized * speed * Time.deltaTime;
				// The ride ends once within 1 unit of endPos. Only the collision handler sets
				// isMove again.
				if (Vector3.Distance (endPos, this.transform.localPosition) < 1) {
					isMove = false;
				}
			}
		}

		private int leftNum = 0;

		private int rightNum = 0;

		private void keyDownCtr ()
		{
			if (Input.anyKeyDown) {
				foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode))) {
					if (Input.GetKeyDown (kcode)) {
						string key = kcode.ToString ();
						if (GamePorxy.getInstance ().heroVO.key_moveL == key) {
							speed = 12;
						} else if (GamePorxy.getInstance ().heroVO.key_moveR == key) {
							speed = 2;
						}
					}
				}
			}
		}

		private void keyUpCtr ()
		{
			// Each counter grows by one on every frame its key is held. An unchanged nonzero count
			// therefore means the key was held last frame but not now, which resets speed to 6.
			int tempLeftNum = leftNum;
			int tempRightNum = rightNum;
			if (Input.anyKey) {
				foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode))) {
					if (Input.GetKey (kcode)) {
						string key = kcode.ToString ();
						if (GamePorxy.getInstance ().heroVO.key_moveL == key) {
							tempLeftNum++;
						} else if (GamePorxy.getInstance ().heroVO.key_moveR == key) {
							tempRightNum++;
						}
					}
				}
			}
			if (tempLeftNum == leftNum && leftNum > 0) {
				leftNum = 0;
				speed = 6f;
			} else {
				leftNum = tempLeftNum;
			}
			if (tempRightNum == rightNum && rightNum > 0) {
				rightNum = 0;
				speed = 6f;
			} else {
				rightNum = tempRightNum;
			}
		}

		protected void OnCollisionStay2D (Collision2D coll)
		{
			// Boards only while the hero is under its own control, is the colliding object, and
			// the first contact normal has a negative y.
			if (GamePorxy.getInstance ().myHero.GetComponent<HeroControl>().isCtr && coll.gameObject == GamePorxy.getInstance ().myHero.gameObject && coll.contacts [0].normal.y < 0) {
				GamePorxy.getInstance ().myHero.transform.parent = this.transform;
				GamePorxy.getInstance ().myHero.GetComponent<HeroControl> ().isCtr = false;
				reQiang.SetActive (false);
				isMove = true;
			}
		}
	}
}
