/*
 * Keeps the in-game HUD in step with game state: the hero HP and MP bars with their numbers, the
 * skill slots and selected-skill marker, the chaos counter and pips, the map name, and the boss HP
 * and YC bars. Values are read from GamePorxy at draw time, and the dispatcher events only say
 * which part to redraw. init draws everything once, hides the boss and YC panels, then subscribes
 * to ten events. OnDestroy removes the same ten.
 */
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.model;
using UnityEngine;
using Assets.scripts.global;
using UnityEngine.SceneManagement;
using Assets.scripts.mediators;

namespace Assets.scripts.mediators
{
	public class MainUIMediator:GameBaseMediator
	{
		public GameObject[] skillArr;

		public GameObject choose;

		public GameObject hong;

		public GameObject hongLabel;

		public GameObject lan;

		public GameObject lanLabel;

		public GameObject huang;

		public GameObject huangPanel;

		public GameObject lv;

		public GameObject lvPanel;

		public GameObject bossName;


		public GameObject chaosNumTxt;

		public GameObject[] chaosArr;

		public GameObject mapNameLabel;

		protected override void init ()
		{
			initData ();
			// Called with null so the boss name, boss bar and YC panel start hidden until their
			// show events arrive.
			removeBossHpHandler (null);
			removeYCHandler (null);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_SKILL, changeSkillHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_HP, changeHpHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_MP, changeMpHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_CHAOS, changeChaosHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.SHOW_BOSS_HP, showBossHpHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.REMOVE_BOSS_HP, removeBossHpHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_BOSS_HP, changeBossHpHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.SHOW_YC, showYCHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.REMOVE_YC, removeYCHandler);
			Dispatcher.getInstance ().addEventListener (GlobalEvent.CHANGE_YC, changeYCHandler);
		}

		public void OnDestroy ()
		{
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_SKILL, changeSkillHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_HP, changeHpHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_MP, changeMpHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_CHAOS, changeChaosHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.SHOW_BOSS_HP, showBossHpHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.REMOVE_BOSS_HP, removeBossHpHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_BOSS_HP, changeBossHpHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.SHOW_YC, showYCHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.REMOVE_YC, removeYCHandler);
			Dispatcher.getInstance ().removeEventListener (GlobalEvent.CHANGE_YC, changeYCHandler);
		}

		private void changeChaosHandler (GEvent evt = null)
		{
			// Shows heroVO.point as text. The pips in gameUpdate are driven by the hero's chaos
			// value instead.
			chaosNumTxt.GetComponent<UILabel> ().text = GamePorxy.getInstance ().heroVO.point + "";
		}

		private void showYCHandler (GEvent evt)
		{
			lvPanel.GetComponent<UIPanel> ().alpha = 1;
			showYC ();
		}

		private void removeYCHandler (GEvent evt = null)
		{
			lvPanel.GetComponent<UIPanel> ().alpha = 0;
		}

		private void changeYCHandler (GEvent evt)
		{
			showYC ();
		}

		private void showBossHpHandler (GEvent evt)
		{
			bossName.GetComponent<UILabel> ().alpha = 1;
			// The boss name comes from the current language's table under the key bossName plus
			// bossId, for example bossName3.
			bossName.GetComponent<UILabel> ().text = GamePorxy.getInstance ().languageDic [GamePorxy.getInstance ().languageId] ["bossName" + GamePorxy.getInstance ().bossId];
			huangPanel.GetComponent<UIPanel> ().alpha = 1;
			showBossHP ();
		}

		private void removeBossHpHandler (GEvent evt = null)
		{
			bossName.GetComponent<UILabel> ().alpha = 0;
			huangPanel.GetComponent<UIPanel> ().alpha = 0;
		}

		private void changeBossHpHandler (GEvent evt)
		{
			showBossHP ();
		}

		private void changeMpHandler (GEvent evt)
		{
			showMP ();
		}

		private void changeHpHandler (GEvent evt)
		{
			showHP ();
		}

		private void changeSkillHandler (GEvent evt)
		{
			showSkill ();
		}

		private void initData ()
		{
			showSkill ();
			showHP ();
			showMP ();
			changeChaosHandler (null);
			// A null lookup result falls back to an empty label.
			mapNameLabel.GetComponent<UILabel> ().text = GamePorxy.getInstance ().getLanguage () ["sceneName" + GamePorxy.getInstance ().mapId] ?? "";
		}

		private void showYC ()
		{
			// Bars are drawn by shifting a UIPanel clip offset by the missing fraction. The YC bar
			// spans 208 units, so half full gives -104.
			float tempPercent = GamePorxy.getInstance ().skillXLNum * 1f / GamePorxy.getInstance ().skillXLNumConst;
			lv.GetComponent<UIPanel> ().clipOffset = new Vector2 (-208 * (1 - tempPercent), 0);
		}

		private void showBossHP ()
		{
			float tempPercent = GamePorxy.getInstance ().bossHP * 1f / GamePorxy.getInstance ().bossMaxHP;
			// The boss bar shifts in the positive direction over 1102 units, so at 25% HP the
			// offset is 1102 * 0.75 = 826.5.
			huang.GetComponent<UIPanel> ().clipOffset = new Vector2 (1102 * (1 - tempPercent), 0);
		}

		private void showHP ()
		{
			
			// Current HP comes from the hero's ActionMediator while the maximum comes from heroVO.
			// At 30 of 100, the 340-unit bar is offset by -238.
			float tempPercent = GamePorxy.getInstance ().myHero.GetComponent<ActionMediator> ().hp * 1f / GamePorxy.getInstance ().heroVO.maxHp;
			hong.GetComponent<UIPanel> ().clipOffset = new Vector2 (-340 * (1 - tempPercent), 0);
			hongLabel.GetComponent<UILabel> ().text = GamePorxy.getInstance ().myHero.GetComponent<ActionMediator> ().hp + "/" + GamePorxy.getInstance ().heroVO.maxHp;
		}

		private void showMP ()
		{
			float tempPercent = GamePorxy.getInstance ().heroVO.mp * 1f / GamePorxy.getInstance ().heroVO.maxMp;
			lan.GetComponent<UIPanel> ().clipOffset = new Vector2 (-340 * (1 - tempPercent), 0);
			lanLabel.GetComponent<UILabel> ().text = GamePorxy.getInstance ().heroVO.mp + "/" + GamePorxy.getInstance ().heroVO.maxMp;
		}

		private void showSkill ()
		{
			// skillArr must have at least as many slots as saveSkillArr has entries. Id 0 marks an
			// empty slot, which is hidden.
			int len = GamePorxy.getInstance ().heroVO.saveSkillArr.Count;
			for (int i = 0; i < len; i++) {
				if (GamePorxy.getInstance ().heroVO.saveSkillArr [i] == 0) {
					skillArr [i].GetComponent<UISprite> ().alpha = 0f;
				} else {
					skillArr [i].GetComponent<UISprite> ().alpha = 1f;
					skillArr [i].GetComponent<UISprite> ().spriteName = GamePorxy.getInstance ().skillIdToPicId [GamePorxy.getInstance ().heroVO.saveSkillArr [i]];
				}
				// The marker moves to the slot holding useSkillId and keeps its own y and z. If
				// several slots match, the last one wins, and a useSkillId of 0 matches an empty
				// slot.
				if (GamePorxy.getInstance ().heroVO.saveSkillArr [i] == GamePorxy.getInstance ().useSkillId) {
					choose.transform.localPosition = new Vector3 (skillArr [i].transform.localPosition.x, choose.transform.localPosition.y, choose.transform.localPosition.z);
				}
			}
		}

		protected override void gameUpdate ()
		{
			// Polled each frame: pip i is visible while chaos > i, so chaos 3 shows pips 0 to 2
			// and hides the rest.
			int len = chaosArr.Length;
			for (int i = 0; i < len; i++) {
				if (GamePorxy.getInstance ().myHero.GetComponent<ActionMediator> ().chaos > i) {
					chaosArr [i].GetComponent<UISprite> ().alpha = 1f;
				} else {
					chaosArr [i].GetComponent<UISprite> ().alpha = 0f;
				}
			}
		}

	}
}
