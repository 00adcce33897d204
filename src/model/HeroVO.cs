/*
 * Holds the hero's stats, elemental bonuses and resistances, skill and equipment tables, and key
 * bindings as plain public fields that other code reads and writes directly. Field initializers
 * give a new object its starting stats, and reBack puts most combat stats on an existing object
 * back to those starting values. Each key_ binding field has a matching _mr field that holds a
 * default key name. StringMsg reads the key_ fields to build its hint texts.
 */
using System.Collections.Generic;

namespace Assets.scripts.model
{
	public class HeroVO
	{
		public int df;
		public int bjxx;
		public int xx;
		public int money;
		public int point;
		public int fengLv;
		public int huoLv;
		public int shuiLv;
		public int tuLv;
		public int guangLv;
		public int anLv;
		/// <summary>
		/// Has no initializer, so it is null until assigned; the same holds for saveSkillArr,
		/// unlike equipFS below, which starts as an empty dictionary.
		/// </summary>
		public Dictionary<int, int> skillArr;
		public bool isBuySkill1;
		public bool isBuySkill2;
		public bool isBuySkill3;
		public bool isBuySkill4;
		public Dictionary<int, int> saveSkillArr;
		public float addHuo;
		public float addBing;
		public float addFeng;
		public float addTu;
		public float addGuang;
		public float addAn;
		public bool isFire;
		public bool isFK;
		public bool chaosBT;
		public int chaosBJ;
		public float dfHuo;
		public float dfBing;
		public float dfFeng;
		public float dfTu;
		public float dfGuang;
		public float dfAn;
		public float dfLei;
		public float dfDu;
		public float dfJS;
		public float dfMB;
		public float dfZM;
		public float dfSH;
		public float dfZS;
		/// <summary>
		/// The key_ binding fields start null. StringMsg places their values into hint texts and
		/// compares key_attack, key_skill, key_xlL and key_xlR with "Mouse0" and "Mouse1".
		/// </summary>
		public string key_moveL;
		public string key_moveR;
		public string key_xlL;
		public string key_xlR;
		public string key_attack;
		public string key_skill;
		public string key_jump;
		public string key_bag;
		public string key_tf;
		public string key_talk;
		public string key_skill1;
		public string key_skill2;
		public string key_skill3;
		public string key_skill4;
		public string key_skill5;
		public string key_esc;
		/// <summary>
		/// Resets stats and modifiers to values that match the field initializers below. It leaves
		/// hp, mp, money, point, the element levels, the skill flags and dictionaries, equipFS,
		/// equipNum and every key binding unchanged.
		/// </summary>
		public void reBack()
		{
			this.maxHp = 30;
			this.maxMp = 100;
			this.at = 20;
			this.df = 0;
			this.chaos = 1;
			this.maxChaos = 1;
			this.bj = 10;
			this.bjxx = 0;
			this.xx = 0;
			this.huoSkillHurt = 20f;
			this.bingSkillHurt = 20f;
			this.guangqiuSkillHurt = 15f;
			this.addHuo = 0f;
			this.addBing = 0f;
			this.addFeng = 0f;
			this.addTu = 0f;
			this.addGuang = 0f;
			this.addAn = 0f;
			this.isFire = false;
			this.fireHurt = 1;
			this.fireTime = 3;
			this.isSubSpeed = true;
			this.subSpeed = 60f;
			this.subSpeedTime = 2;
			this.duHurt = 1;
			this.duTime = 3;
			this.skillAddHp = 5;
			this.skillAddHpYC = 5;
			this.skillAddMp = 10;
			this.skillAddMpYC = 5;
			this.isFK = false;
			this.chaosXLTime = 20;
			this.chaosAdd = 5;
			this.chaosBT = false;
			this.chaosBJ = 0;
			this.chaosLang = 1000;
			this.dfHuo = 0f;
			this.dfBing = 0f;
			this.dfFeng = 0f;
			this.dfTu = 0f;
			this.dfGuang = 0f;
			this.dfAn = 0f;
			this.dfLei = 0f;
			this.dfDu = 0f;
			this.dfJS = 0f;
			this.dfMB = 0f;
			this.dfZM = 0f;
			this.dfSH = 0f;
			this.dfZS = 0f;
			// These three flags are initialized to true below, so a reset object ends with them
			// false while a newly constructed one has them true.
			this.isAtFire = false;
			this.isAtBing = false;
			this.isAtDu = false;
		}
		public int hp = 30;
		public int maxHp = 30;
		public int mp = 100;
		public int maxMp = 100;
		public int at = 20;
		public int chaos = 1;
		public int maxChaos = 1;
		public int bj = 10;
		public float huoSkillHurt = 20f;
		public float bingSkillHurt = 20f;
		public float guangqiuSkillHurt = 15f;
		public Dictionary<int, int> equipFS = new Dictionary<int, int>();
		public int equipNum = 2;
		public int fireHurt = 1;
		public int fireTime = 3;
		public bool isSubSpeed = true;
		public float subSpeed = 60f;
		public int subSpeedTime = 2;
		public int duHurt = 1;
		public int duTime = 3;
		public int skillAddHp = 5;
		public int skillAddHpYC = 5;
		public int skillAddMp = 10;
		public int skillAddMpYC = 5;
		public int chaosXLTime = 20;
		public int chaosAdd = 5;
		public int chaosLang = 1000;
		public bool isAtFire = true;
		public bool isAtBing = true;
		public bool isAtDu = true;
		/// <summary>
		/// Default key names, one for each key_ binding field, marked by the _mr suffix.
		/// </summary>
		public string key_moveL_mr = "A";
		public string key_moveR_mr = "D";
		public string key_xlL_mr = "Q";
		public string key_xlR_mr = "E";
		public string key_attack_mr = "Mouse0";
		public string key_skill_mr = "Mouse1";
		public string key_jump_mr = "Space";
		public string key_bag_mr = "I";
		public string key_tf_mr = "O";
		public string key_talk_mr = "W";
		public string key_skill1_mr = "Alpha1";
		public string key_skill2_mr = "Alpha2";
		public string key_skill3_mr = "Alpha3";
		public string key_skill4_mr = "Alpha4";
		public string key_skill5_mr = "Alpha5";
		public string key_esc_mr = "Escape";
	}
}
