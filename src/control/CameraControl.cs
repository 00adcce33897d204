/*
 * Moves the main camera. Each Update eases it toward the hero plus a fixed offset, clamps it to
 * the up/down/left/right bounds and adds any running shake; on request it glides to a stop point
 * instead. Shakes and stop-point moves are started by Dispatcher events that Start subscribes and
 * OnDestroy unsubscribes, so the listeners go away with the object. CAMERA_INIT snaps the camera
 * onto the hero and fixes the follow offset; until then Offset is zero.
 */
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;
using UnityEngine;

namespace Assets.scripts.control
{
	internal class CameraControl : MonoBehaviour
	{
		/// <summary>
		/// Hero-to-camera offset kept while following; set only by initOffset, where it comes out
		/// equal to pyOffset.
		/// </summary>
		private Vector3 Offset;

		/// <summary>
		/// Calls left in the 0.5-unit z shake, set from ZHENGPING.
		/// </summary>
		private int zhengpingNum;

		/// <summary>
		/// Calls left in the 1-unit z shake, set from FYZHENGPING.
		/// </summary>
		private int fyZhengpingNum;

		public float camSpeed = 2f;

		public Vector3 pyOffset = new Vector3(0f, 4f, -30f);

		/// <summary>
		/// Calls left in the 0.15-unit x shake from ZHENGPING3; while it is above 0 following is
		/// skipped, so the lerp does not pull the shake back.
		/// </summary>
		private int zhengpingNum3;

		private Camera mainCamera;

		public float up;

		public float left;

		public float right;

		public float down;

		/// <summary>
		/// Following stops while this is true; MOVE_TO_STOP_POINT sets it, and
		/// MOVE_TO_STOP_POINT_OVER or CAMERA_INIT clear it.
		/// </summary>
		public bool isStopPoint;

		public bool isMove;

		private Vector3 tar;

		public void Start()
		{
			mainCamera = GetComponent<Camera>();
			Dispatcher.getInstance().addEventListener(GlobalEvent.ZHENGPING, zhengpingHandler);
			Dispatcher.getInstance().addEventListener(GlobalEvent.FYZHENGPING, fyZhengpingHandler);
			Dispatcher.getInstance().addEventListener(GlobalEvent.ZHENGPING3, zhengping3Handler);
			Dispatcher.getInstance().addEventListener(GlobalEvent.CAMERA_INIT, initOffset);
			Dispatcher.getInstance().addEventListener(GlobalEvent.MOVE_TO_STOP_POINT, moveToStopPoint);
			Dispatcher.getInstance().addEventListener(GlobalEvent.MOVE_TO_STOP_POINT_OVER, moveToStopPointOver);
		}

		public void OnDestroy()
		{
			Dispatcher.getInstance().removeEventListener(GlobalEvent.ZHENGPING, zhengpingHandler);
			Dispatcher.getInstance().removeEventListener(GlobalEvent.FYZHENGPING, fyZhengpingHandler);
			Dispatcher.getInstance().removeEventListener(GlobalEvent.ZHENGPING3, zhengping3Handler);
			Dispatcher.getInstance().removeEventListener(GlobalEvent.CAMERA_INIT, initOffset);
			Dispatcher.getInstance().removeEventListener(GlobalEvent.MOVE_TO_STOP_POINT, moveToStopPoint);
			Dispatcher.getInstance().removeEventListener(GlobalEvent.MOVE_TO_STOP_POINT_OVER, moveToStopPointOver);
		}

		private void initOffset(GEvent evt)
		{
			isStopPoint = false;
			mainCamera.transform.position = GamePorxy.getInstance().myHero.transform.position + pyOffset;
			Offset = mainCamera.transform.position - GamePorxy.getInstance().myHero.transform.position;
		}

		private void moveToStopPointOver(GEvent evt)
		{
			isStopPoint = false;
		}

		private void Update()
		{
			if (!(GamePorxy.getInstance().myHero == null))
			{
				if (zhengpingNum3 == 0)
				{
					camGensui();
				}
				zd1();
				zd2();
				zd3();
				moveToStopPointHandler();
			}
		}

		private void moveToStopPoint(GEvent evt)
		{
			// The event data must be a boxed Vector3 or the cast throws; tar is in local space,
			// like the movement toward it.
			tar = (Vector3)evt.data;
			isStopPoint = true;
			isMove = true;
		}

		private void moveToStopPointHandler()
		{
			if (isMove)
			{
				Vector3 vector = tar - base.transform.localPosition;
				// Steps 20 units per second along a straight line, snaps onto tar once within 0.5,
				// and then sends MOVE_TO_STOP_POINT_OK once.
				base.transform.localPosition += vector.normalized * 20f * Time.deltaTime;
				if (Vector3.Distance(tar, base.transform.localPosition) < 0.5f)
				{
					base.transform.localPosition = tar;
					isMove = false;
					Dispatcher.getInstance().dispatchEvent(GlobalEvent.MOVE_TO_STOP_POINT_OK);
				}
			}
		}

		private void camGensui()
		{
			if (isStopPoint)
			{
				return;
			}
			if (GamePorxy.getInstance().myHero == null)
			{
				return;
			}
			Vector3 b = GamePorxy.getInstance().myHero.transform.position + Offset;
			// The lerp factor is camSpeed times deltaTime: at 2 and 0.016 s the camera covers
			// about 3% of the gap per frame, which gives a lagging follow.
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, b, camSpeed * Time.deltaTime);
			// Clamping after the lerp keeps the view inside the bounds; y and x are clamped
			// separately.
			if (mainCamera.transform.position.y > up)
			{
				mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, up, mainCamera.transform.position.z);
			}
			else if (mainCamera.transform.position.y < down)
			{
				mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, down, mainCamera.transform.position.z);
			}
			if (mainCamera.transform.position.x > right)
			{
				mainCamera.transform.position = new Vector3(right, mainCamera.transform.position.y, mainCamera.transform.position.z);
			}
			else if (mainCamera.transform.position.x < left)
			{
				mainCamera.transform.position = new Vector3(left, mainCamera.transform.position.y, mainCamera.transform.position.z);
			}
		}

		private void zd1()
		{
			if (zhengpingNum > 0)
			{
				zhengpingNum--;
				// The count falls by one per call and the sign alternates: starting from 10 this
				// gives five moves each way, so the shake's net offset is zero.
				if (zhengpingNum % 2 == 0)
				{
					mainCamera.transform.position -= new Vector3(0f, 0f, 0.5f);
				}
				else
				{
					mainCamera.transform.position += new Vector3(0f, 0f, 0.5f);
				}
			}
		}

		private void zd2()
		{
			if (fyZhengpingNum > 0)
			{
				fyZhengpingNum--;
				// Same pattern as zd1 with 1-unit steps.
				if (fyZhengpingNum % 2 == 0)
				{
					mainCamera.transform.position -= new Vector3(0f, 0f, 1f);
				}
				else
				{
					mainCamera.transform.position += new Vector3(0f, 0f, 1f);
				}
			}
		}

		private void zd3()
		{
			if (zhengpingNum3 > 0)
			{
				zhengpingNum3--;
				// Same pattern on x with 0.15-unit steps.
				if (zhengpingNum3 % 2 == 0)
				{
					mainCamera.transform.position -= new Vector3(0.15f, 0f, 0f);
				}
				else
				{
					mainCamera.transform.position += new Vector3(0.15f, 0f, 0f);
				}
			}
		}

		private void zhengpingHandler(GEvent evt)
		{
			// A new event replaces the remaining count instead of adding to it.
			zhengpingNum = (int)evt.data;
		}

		private void fyZhengpingHandler(GEvent evt)
		{
			fyZhengpingNum = (int)evt.data;
		}

		private void zhengping3Handler(GEvent evt)
		{
			zhengpingNum3 = (int)evt.data;
		}
	}
}
