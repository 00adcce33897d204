/*
 * Builds the game's hint and dialogue texts into strMsgDic, keyed by the integers 1 to 58, from
 * the table returned by GamePorxy.getInstance().getLanguage(). Most entries are copied straight
 * from the table. The control hints are templates split on '@', with the hero's current key
 * bindings placed between the pieces. strInit reads heroVO's key_ fields, so it must run after
 * they are set, and running it again overwrites every entry with texts for the new bindings.
 */
using System;
using System.Collections.Generic;
namespace Assets.scripts.model
{
	public class StringMsg
	{
		/// <summary>
		/// Filled only by strInit and empty until that runs.
		/// </summary>
		public Dictionary<int, string> strMsgDic = new Dictionary<int, string>();
		public void strInit()
		{
			// Each '@' marks a slot for a key name, so this template needs at least three '@' to
			// supply array[0] to array[3], and fewer cause an index error. The two-character
			// backslash-n sequences in the joined text are then turned into real line breaks.
			string[] array = GamePorxy.getInstance().getLanguage()["scene1_1"].Split(new char[]{'@'});
			string text = string.Concat(new string[]{array[0], GamePorxy.getInstance().heroVO.key_moveL, array[1], GamePorxy.getInstance().heroVO.key_moveR, array[2], GamePorxy.getInstance().heroVO.key_talk, array[3]});
			text = text.Replace("\\n", "\n");
			this.strMsgDic[1] = text;

			array = GamePorxy.getInstance().getLanguage()["scene1_2"].Split(new char[]{'@'});
			// A binding equal to "Mouse0" takes the scene1_3 text and one equal to "Mouse1" takes
			// the scene1_4 text. The comparison is exact and case-sensitive, so any other spelling
			// falls through to the raw-name branch.
			if (GamePorxy.getInstance().heroVO.key_attack == "Mouse0")
			{
				text = array[0] + GamePorxy.getInstance().getLanguage()["scene1_3"] + array[1];
			}
			else if (GamePorxy.getInstance().heroVO.key_attack == "Mouse1")
			{
				text = array[0] + GamePorxy.getInstance().getLanguage()["scene1_4"] + array[1];
			}
			else
			{
				text = array[0] + GamePorxy.getInstance().heroVO.key_attack + array[1];
			}
			text = text.Replace("\\n", "\n");
			this.strMsgDic[2] = text;

			array = GamePorxy.getInstance().getLanguage()["scene1_5"].Split(new char[]{'@'});
			// A template split into two pieces around one '@', with key_jump set to "Space",
			// yields piece0 + "Space" + piece1.
			text = array[0] + GamePorxy.getInstance().heroVO.key_jump + array[1];
			text = text.Replace("\\n", "\n");
			this.strMsgDic[3] = text;

			array = GamePorxy.getInstance().getLanguage()["scene1_6"].Split(new char[]{'@'});
			// The skill key fills both slots of a three-piece template, so the same key name
			// appears twice in entry 4. Unlike entries 1 to 3, this entry gets no backslash-n
			// replacement.
			if (GamePorxy.getInstance().heroVO.key_skill == "Mouse0")
			{
				text = string.Concat(new string[]
				{
					array[0],
					GamePorxy.getInstance().getLanguage()["scene1_3"],
					array[1],
					GamePorxy.getInstance().getLanguage()["scene1_3"],
					array[2]
				});
			}
			else if (GamePorxy.getInstance().heroVO.key_skill == "Mouse1")
			{
				text = string.Concat(new string[]
				{
					array[0],
					GamePorxy.getInstance().getLanguage()["scene1_4"],
					array[1],
					GamePorxy.getInstance().getLanguage()["scene1_4"],
					array[2]
				});
			}
			else
			{
				text = string.Concat(new string[]
				{
					array[0],
					GamePorxy.getInstance().heroVO.key_skill,
					array[1],
					GamePorxy.getInstance().heroVO.key_skill,
					array[2]
				});
			}
			this.strMsgDic[4] = text;
			array = GamePorxy.getInstance().getLanguage()["scene1_7"].Split(new char[]{'@'});
			// text2 joins both xl keys as "left/right", so "Q" and "E" give "Q/E", and that one
			// string fills both slots of entry 5.
			string text2 = "";
			if (GamePorxy.getInstance().heroVO.key_xlL == "Mouse0")
			{
				text2 = text2 + GamePorxy.getInstance().getLanguage()["scene1_3"] + "/";
			}
			else if (GamePorxy.getInstance().heroVO.key_xlL == "Mouse1")
			{
				text2 = text2 + GamePorxy.getInstance().getLanguage()["scene1_4"] + "/";
			}
			else
			{
				text2 = text2 + GamePorxy.getInstance().heroVO.key_xlL + "/";
			}
			if (GamePorxy.getInstance().heroVO.key_xlR == "Mouse0")
			{
				text2 += GamePorxy.getInstance().getLanguage()["scene1_3"];
			}
			else if (GamePorxy.getInstance().heroVO.key_xlR == "Mouse1")
			{
				text2 += GamePorxy.getInstance().getLanguage()["scene1_4"];
			}
			else
			{
				text2 += GamePorxy.getInstance().heroVO.key_xlR;
			}
			this.strMsgDic[5] = string.Concat(new string[]
			{
				array[0],
				text2,
				array[1],
				text2,
				array[2]
			});

			// Entries 6, 8 to 10 and 12 to 57 are copied from the table unchanged, so any
			// backslash-n sequences in them stay as literal characters.
			this.strMsgDic[6] = GamePorxy.getInstance().getLanguage()["npc_1"];

			array = GamePorxy.getInstance().getLanguage()["npc_1_1"].Split(new char[]{'@'});
			// Entry 7 shows the key_tf binding and, like entry 58, keeps literal backslash-n
			// sequences.
			text = array[0] + GamePorxy.getInstance().heroVO.key_tf + array[1];
			this.strMsgDic[7] = text;

			this.strMsgDic[8] = GamePorxy.getInstance().getLanguage()["npc_2"];
			this.strMsgDic[9] = GamePorxy.getInstance().getLanguage()["boss_2"];
			this.strMsgDic[10] = GamePorxy.getInstance().getLanguage()["boss_2_1"];
			
			array = GamePorxy.getInstance().getLanguage()["npc_1_2"].Split(new char[]{'@'});
			// Entry 11 inserts key_bag and, unlike entry 7, converts backslash-n to line breaks.
			text = array[0] + GamePorxy.getInstance().heroVO.key_bag + array[1];
			text = text.Replace("\\n", "\n");
			this.strMsgDic[11] = text;
			this.strMsgDic[12] = GamePorxy.getInstance().getLanguage()["scene6_1"];
			this.strMsgDic[13] = GamePorxy.getInstance().getLanguage()["scene8_1"];
			this.strMsgDic[14] = GamePorxy.getInstance().getLanguage()["scene10_1"];
			this.strMsgDic[15] = GamePorxy.getInstance().getLanguage()["boss_3"];
			this.strMsgDic[16] = GamePorxy.getInstance().getLanguage()["boss_3_1"];
			this.strMsgDic[17] = GamePorxy.getInstance().getLanguage()["boss_4"];
			this.strMsgDic[18] = GamePorxy.getInstance().getLanguage()["boss_4_1"];
			this.strMsgDic[19] = GamePorxy.getInstance().getLanguage()["boss_4_2"];
			this.strMsgDic[20] = GamePorxy.getInstance().getLanguage()["scene14_1"];
			this.strMsgDic[21] = GamePorxy.getInstance().getLanguage()["scene14_2"];
			this.strMsgDic[22] = GamePorxy.getInstance().getLanguage()["npc_3"];
			this.strMsgDic[23] = GamePorxy.getInstance().getLanguage()["npc_1_3"];
			this.strMsgDic[24] = GamePorxy.getInstance().getLanguage()["boss_5"];
			this.strMsgDic[25] = GamePorxy.getInstance().getLanguage()["boss_5_1"];
			this.strMsgDic[26] = GamePorxy.getInstance().getLanguage()["boss_6"];
			this.strMsgDic[27] = GamePorxy.getInstance().getLanguage()["boss_6_1"];
			this.strMsgDic[28] = GamePorxy.getInstance().getLanguage()["scene23_1"];
			this.strMsgDic[29] = GamePorxy.getInstance().getLanguage()["npc_4"];
			this.strMsgDic[30] = GamePorxy.getInstance().getLanguage()["boss_7"];
			this.strMsgDic[31] = GamePorxy.getInstance().getLanguage()["boss_8"];
			this.strMsgDic[32] = GamePorxy.getInstance().getLanguage()["boss_8_1"];
			this.strMsgDic[33] = GamePorxy.getInstance().getLanguage()["boss_9"];
			this.strMsgDic[34] = GamePorxy.getInstance().getLanguage()["boss_9_1"];
			this.strMsgDic[35] = GamePorxy.getInstance().getLanguage()["boss_10"];
			this.strMsgDic[36] = GamePorxy.getInstance().getLanguage()["boss_10_1"];
			this.strMsgDic[37] = GamePorxy.getInstance().getLanguage()["boss_11"];
			this.strMsgDic[38] = GamePorxy.getInstance().getLanguage()["boss_11_1"];
			this.strMsgDic[39] = GamePorxy.getInstance().getLanguage()["boss_12"];
			this.strMsgDic[40] = GamePorxy.getInstance().getLanguage()["boss_12_1"];
			this.strMsgDic[41] = GamePorxy.getInstance().getLanguage()["boss_13"];
			this.strMsgDic[42] = GamePorxy.getInstance().getLanguage()["boss_13_1"];
			this.strMsgDic[43] = GamePorxy.getInstance().getLanguage()["boss_14"];
			this.strMsgDic[44] = GamePorxy.getInstance().getLanguage()["boss_15"];
			this.strMsgDic[45] = GamePorxy.getInstance().getLanguage()["boss_16"];
			this.strMsgDic[46] = GamePorxy.getInstance().getLanguage()["boss_17"];
			this.strMsgDic[47] = GamePorxy.getInstance().getLanguage()["boss_17_1"];
			this.strMsgDic[48] = GamePorxy.getInstance().getLanguage()["boss_18"];
			this.strMsgDic[49] = GamePorxy.getInstance().getLanguage()["boss_19"];
			this.strMsgDic[50] = GamePorxy.getInstance().getLanguage()["boss_20"];
			this.strMsgDic[51] = GamePorxy.getInstance().getLanguage()["boss_20_1"];
			this.strMsgDic[52] = GamePorxy.getInstance().getLanguage()["boss_21"];
			this.strMsgDic[53] = GamePorxy.getInstance().getLanguage()["boss_21_1"];
			this.strMsgDic[54] = GamePorxy.getInstance().getLanguage()["npc_1_4"];
			this.strMsgDic[55] = GamePorxy.getInstance().getLanguage()["npc_1_5"];
			this.strMsgDic[56] = GamePorxy.getInstance().getLanguage()["npc_1_6"];
			this.strMsgDic[57] = GamePorxy.getInstance().getLanguage()["scene78_1"];
			array = GamePorxy.getInstance().getLanguage()["scene80_1"].Split(new char[]{'@'});
			// Entry 58 uses the move-left and move-right keys as entry 1 does, with a three-piece
			// template and no mouse-name substitution.
			text = array[0] + GamePorxy.getInstance().heroVO.key_moveL + array[1] + GamePorxy.getInstance().heroVO.key_moveR + array[2];
			this.strMsgDic[58] = text;
		}
	}
}
