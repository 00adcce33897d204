/*
 * Base class for boss controllers. It gates the subclass update on isRun, offers colour-flash
 * helpers and runs the delayed callbacks queued with invoke. Each flash helper schedules four
 * callbacks 0.1 s apart that alternate a tint and a rest colour on every sprite in the boss
 * hierarchy whose object has a given name. While the ActionMediator reports death, invokeRun skips
 * its pass, so pending callbacks pause instead of firing.
 */
using Assets.scripts.@global;
using Assets.scripts.mediators;
using UnityEngine;

namespace Assets.scripts.control
{
	public class BossAIBase : GameBaseMediator
	{
		/// <summary>
		/// False until run() is called; subclasses return early from their update while it is
		/// false.
		/// </summary>
		public bool isRun;

		public virtual void run()
		{
			isRun = true;
		}

		protected void shanHong()
		{
			// Two blinks over 0.4 s, ending on white so the part is left untinted.
			invoke(changeHong, 0.1f, null);
			invoke(backColor, 0.2f, null);
			invoke(changeHong, 0.3f, null);
			invoke(backColor, 0.4f, null);
		}

		protected void changeHong(GameObject obj)
		{
			changeColor(base.transform, new Color(241f / 255f, 160f / 255f, 1f, 1f), "Head");
		}

		protected void backColor(GameObject obj)
		{
			changeColor(base.transform, new Color(1f, 1f, 1f, 1f), "Head");
		}

		protected void shanMaoziHong()
		{
			invoke(changeMaozHong, 0.1f, null);
			invoke(backMaozColor, 0.2f, null);
			invoke(changeMaozHong, 0.3f, null);
			invoke(backMaozColor, 0.4f, null);
		}

		protected void changeMaozHong(GameObject obj)
		{
			changeColor(base.transform, new Color(241f / 255f, 160f / 255f, 1f, 1f), "Helmet");
		}

		protected void backMaozColor(GameObject obj)
		{
			changeColor(base.transform, new Color(1f, 1f, 1f, 1f), "Helmet");
		}

		protected void shanWuqiHong()
		{
			invoke(changeWuqiHong, 0.1f, null);
			invoke(backWuqiColor, 0.2f, null);
			invoke(changeWuqiHong, 0.3f, null);
			invoke(backWuqiColor, 0.4f, null);
		}

		protected void changeWuqiHong(GameObject obj)
		{
			changeColor(base.transform, new Color(241f / 255f, 160f / 255f, 1f, 1f), "MeleeWeapon");
		}

		protected void backWuqiColor(GameObject obj)
		{
			changeColor(base.transform, new Color(1f, 1f, 1f, 1f), "MeleeWeapon");
		}

		protected void shanZi()
		{
			// Blinks the Eyes sprites purple and ends on the orange set by backHongColor, not on
			// white.
			invoke(changeZi, 0.1f, null);
			invoke(backHongColor, 0.2f, null);
			invoke(changeZi, 0.3f, null);
			invoke(backHongColor, 0.4f, null);
		}

		protected void changeZi(GameObject obj)
		{
			changeColor(base.transform, new Color(82f / 255f, 0f, 1f, 1f), "Eyes");
		}

		protected void backHongColor(GameObject obj)
		{
			changeColor(base.transform, new Color(1f, 109f / 255f, 0f, 1f), "Eyes");
		}

		protected void changeColor(Transform t, Color color, string nameStr)
		{
			// Component.name is the GameObject's name, so this matches by object name; the walk is
			// depth-first over all descendants and colours every match.
			if ((bool)t.GetComponent<SpriteRenderer>() && t.GetComponent<SpriteRenderer>().name == nameStr)
			{
				t.GetComponent<SpriteRenderer>().color = color;
			}
			int childCount = t.childCount;
			for (int i = 0; i < childCount; i++)
			{
				Transform child = t.GetChild(i);
				changeColor(child, color, nameStr);
			}
		}

		protected override void invokeRun()
		{
			if (base.gameObject.GetComponent<ActionMediator>().isDead)
			{
				return;
			}
			int count = invokeArr.Count;
			if (count != 0)
			{
				// Walking from the end lets RemoveAt drop an entry without shifting the ones still
				// to visit.
				for (int num = count - 1; num >= 0; num--)
				{
					if (invokeArr[num] != null)
					{
						// endTimer holds the seconds left; for example, 0.5 fires after about 25
						// passes at 0.02 s each. A due entry with no function is still removed,
						// while a null slot stays in place.
						invokeArr[num].endTimer -= Time.deltaTime;
						if (invokeArr[num].endTimer <= 0f)
						{
							if (invokeArr[num].fun != null)
							{
								invokeArr[num].fun(invokeArr[num].obj);
							}
							invokeArr.RemoveAt(num);
						}
					}
				}
			}
		}
	}
}
