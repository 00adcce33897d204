/*
 * Keeps one shared game-state object, reached through getInstance. It holds the current hero's
 * stats in heroVO, fixed map positions, box values, skill prices, language tables and the sound
 * flag. Per-slot data goes through the PlayerPrefs helpers at the end, which put "id_<roleId>_" in
 * front of every key, so roleId must be set before any load or save. initSkillData and
 * initEquipData fill heroVO from storage, and setMyData then rebuilds the derived stats from
 * element levels and equipped slots. The sound flag and key bindings use keys without the prefix,
 * so all slots share them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace Assets.scripts.model
{
	/// <summary>
	/// Plain class with no base type. Its single shared instance is created on first use by
	/// getInstance and kept in the static _instance field.
	/// </summary>
	public class GamePorxy  
	{

		/// <summary>
		/// Creates the instance only when _instance is null, then returns that same object on every
		/// later call, so fields set anywhere stay until the process ends.
		/// </summary>
		public static GamePorxy getInstance()
		{
			if(_instance == null) {
				_instance = new GamePorxy();
			}
			return _instance;
		}

		/***********************************/
		public int useSkillId=1;


		/// <summary>
		/// Filled by initPrice. The outer key is a skill group from 0 to 5 and the inner key is a
		/// level index. Groups 0–3 have five entries and groups 4 and 5 have three. The dictionary
		/// is empty until initPrice runs.
		/// </summary>
		public Dictionary<int,Dictionary<int,int>> skillPriceDic = new Dictionary<int,Dictionary<int,int>>();
		/// <summary>
		/// Filled by initSkillData with keys 0–5 mapped to picture names, where key 0 maps to
		/// "skillKong". A lookup with any other key throws KeyNotFoundException.
		/// </summary>
		public Dictionary<int,string> skillIdToPicId = new Dictionary<int, string> ();

		public int bossId;
		public int bossHP;
		public int bossMaxHP;
		/// <summary>
		/// Filled by initMapPosData. The outer key is a map id from 0 to 80 and the inner key is a
		/// position index: 0 and 1 for every map, plus 2 for map 47. Looking up a missing map or
		/// index throws KeyNotFoundException.
		/// </summary>
		public Dictionary<int,Dictionary<int,Vector3>> mapPosDic = new Dictionary<int, Dictionary<int, Vector3>> ();

		/// <summary>
		/// Filled by initBoxData with keys 1–18 mapped to signed integers. Key 0 and keys above 18
		/// are absent.
		/// </summary>
		public Dictionary<int,int> boxDic = new Dictionary<int, int> ();
		/*******************************/
		public int skillXLNum;
		public int skillXLNumConst;

		/// <summary>
		/// Slot number that every PlayerPrefsGet/Set helper puts into its key. Changing it switches
		/// which slot those helpers read and write without reloading anything already in heroVO.
		/// </summary>
		public int roleId;
		/// <summary>
		/// Current map and position indexes, written by setMapData and restored by getMapData.
		/// </summary>
		public int mapId;
		public int posId;

		/// <summary>
		/// Null until initGameData creates it and calls strInit.
		/// </summary>
		public StringMsg stringMsg;

		/// <summary>
		/// Stores the object under the next integer key. Keys start at 0 after clearEnemy and grow
		/// by one per call, so they follow insertion order with no gaps.
		/// </summary>
		public void pushEnemy(GameObject obj){
			enemyDic [enemyIndex] = obj;
			enemyIndex++;
		}
		/// <summary>
		/// Next key pushEnemy will use. Only clearEnemy resets it to 0.
		/// </summary>
		int enemyIndex;
		public Dictionary<int,GameObject> enemyDic = new Dictionary<int, GameObject>();
		/// <summary>
		/// Resets the counter, then clears the old dictionary and replaces it with a new one. Any
		/// caller still holding the old enemyDic reference keeps an empty dictionary that later
		/// pushEnemy calls no longer fill.
		/// </summary>
		public void clearEnemy(){
			enemyIndex = 0;
			enemyDic.Clear ();
			enemyDic = new Dictionary<int, GameObject> ();
		}

		private static GamePorxy _instance;

		/// <summary>
		/// Lets setMyData fill hp and mp to their maxima only on its first call for this instance.
		/// </summary>
		bool isFirst = true;
		private HeroVO _heroVO = new HeroVO();

		/// <summary>
		/// The setter replaces the whole object. Anything loaded by initSkillData, initEquipData or
		/// initkey stays with the old object.
		/// </summary>
		public HeroVO heroVO{
			get{ return _heroVO;}
			set{_heroVO = value;}
		}

		/// <summary>
		/// With isMy false, the result is heroVO.fireTime times 60. huoAdd sets fireTime to 3 at
		/// level 2, giving 180, and equipped slot 17 raises it to 4, giving 240. With isMy true,
		/// the result starts from a base of 180 scaled by (1 - dfZS/100) and is cast to int.
		/// </summary>
		public int getFireTime(bool isMy){
			if (!isMy) {
				return heroVO.fireTime * 60;
			}
			return (int)(180 * (1-heroVO.dfZS/100));
		}
		/// <summary>
		/// Same pattern as getFireTime, using subSpeedTime and dfJS. shuiAdd sets subSpeedTime to 2
		/// at level 1, giving 120, and to 3 at level 4, giving 180. Equipped slot 19 adds one more.
		/// </summary>
		public int getBingTime(bool isMy){
			if (!isMy) {
				return heroVO.subSpeedTime * 60;
			}
			return (int)(180 * (1-heroVO.dfJS/100));
		}
		/// <summary>
		/// Same pattern with duTime, but the isMy branch uses a base of 240 and dfDu. In this
		/// class, only fushiAdd case 24 changes duTime, by adding one.
		/// </summary>
		public int getDuTime(bool isMy){
			if (!isMy) {
				return heroVO.duTime * 60;
			}
			return (int)(240 * (1-heroVO.dfDu/100));
		}

		private GameObject _myHero;
		public GameObject myHero{
			get{return _myHero;}
			set{_myHero = value;}
		}

		/// <summary>
		/// Defaults to 1, so getLanguage reads languageDic[1] unless a caller changes it.
		/// </summary>
		private int _languageId = 1;
		public int languageId{
			get{return _languageId;}
			set{_languageId = value;}
		}
		private Dictionary<int,Dictionary<string,string>> _languageDic;
		public Dictionary<int,Dictionary<string,string>> languageDic{
			get{return _languageDic;}
			set{_languageDic = value;}
		}
		/// <summary>
		/// languageDic has no initializer here, so it must be assigned before this call. A
		/// languageId with no entry throws KeyNotFoundException.
		/// </summary>
		public Dictionary<string,string> getLanguage(){
			return languageDic[languageId];
		}

		/// <summary>
		/// Holds 1 for on and 2 for off, as set by setOpenSound. initData turns any value below 1
		/// into 1.
		/// </summary>
		private int _isSound = 1;
		private bool _isMusic = true;
		public int isSound {
			get{return _isSound;}
			set{_isSound=value;}
		}
		public bool isMusic{
			get{ return _isMusic; }
			set{ _isMusic = value; }
		}

		/// <summary>
		/// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run reads 0, is
		/// raised to 1 and starts with sound on. The key has no slot prefix, so all slots share
		/// this setting.
		/// </summary>
		public void initData(){
			isSound = PlayerPrefs.GetInt ("isSound");
			if (isSound < 1) {
				isSound = 1;
			}

			// Only the exact value 1 turns the volume on. A stored 2, or any other value above 1,
			// mutes all audio through the global AudioListener volume.
			if (isSound == 1) {
				//开音效
				AudioListener.volume = 1;
			} else {
				//关音效
				AudioListener.volume = 0;
			}

		}

		/// <summary>
		/// Only stores the flag. It does not change AudioListener.volume, so the new setting
		/// reaches the audio output only when initData runs again or a caller sets the volume
		/// itself.
		/// </summary>
		public void setOpenSound(bool isOpen){
			if (isOpen) {
				isSound = 1;
			} else {
				isSound = 2;
			}
			PlayerPrefs.SetInt ("isSound", isSound);
		}

		/// <summary>
		/// Builds the fixed map positions, the message strings and the box table. It does not fill
		/// skill prices or skill pictures, which initPrice and initSkillData set up separately.
		/// </summary>
		public void initGameData(){
			initMapPosData ();

			stringMsg = new StringMsg ();
			stringMsg.strInit ();

			initBoxData ();
		}
		//初始化地图位置
		private void initMapPosData(){
			// Each map gets a new inner dictionary before its entries are set. Because indexer
			// assignment overwrites, calling this twice replaces the entries instead of throwing.
			mapPosDic [0] = new Dictionary<int,Vector3>();
			mapPosDic [0] [0] = new Vector3 (11.1f, 6.17f, 0);
			mapPosDic [0] [1] = new Vector3 (10000f, -33.62f, 0);
			mapPosDic [1] = new Dictionary<int,Vector3>();
			mapPosDic [1] [0] = new Vector3 (11.1f, 6.17f, 0);
			mapPosDic [1] [1] = new Vector3 (10000f, -33.62f, 0);
			mapPosDic [2] = new Dictionary<int,Vector3>();
			mapPosDic [2] [0] = new Vector3 (11.1f, 6.17f, 0);
			mapPosDic [2] [1] = new Vector3 (78.3f, 6.17f, 0);
			mapPosDic [3] = new Dictionary<int,Vector3>();
			mapPosDic [3] [0] = new Vector3 (0f, 7.74f, 0);
			mapPosDic [3] [1] = new Vector3 (144.67f, 7.74f, 0);
			mapPosDic [4] = new Dictionary<int,Vector3>();
			mapPosDic [4] [0] = new Vector3 (3, 6.72f, 0);
			mapPosDic [4] [1] = new Vector3 (5, -33.7f, 0);
			mapPosDic [5] = new Dictionary<int,Vector3>();
			mapPosDic [5] [0] = new Vector3 (112, -33.62f, 0);
			mapPosDic [5] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [6] = new Dictionary<int,Vector3>();
			mapPosDic [6] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [6] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [7] = new Dictionary<int,Vector3>();
			mapPosDic [7] [0] = new Vector3 (1.5f, 5, 0);
			mapPosDic [7] [1] = new Vector3 (77.2f, 14.67f, 0);
			mapPosDic [8] = new Dictionary<int,Vector3>();
			mapPosDic [8] [0] = new Vector3 (4.8f, 6, 0);
			mapPosDic [8] [1] = new Vector3 (54.6f, 60, 0);
			mapPosDic [9] = new Dictionary<int,Vector3>();
			mapPosDic [9] [0] = new Vector3 (4.8f, 6, 0);
			mapPosDic [9] [1] = new Vector3 (14f, 52.65f, 0);
			mapPosDic [10] = new Dictionary<int,Vector3>();
			mapPosDic [10] [0] = new Vector3 (68f, -33.62f, 0);
			mapPosDic [10] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [11] = new Dictionary<int,Vector3>();
			mapPosDic [11] [0] = new Vector3 (80, 14.69f, 0);
			mapPosDic [11] [1] = new Vector3 (2.67f, -23.78f, 0);
			mapPosDic [12] = new Dictionary<int,Vector3>();
			mapPosDic [12] [0] = new Vector3 (110, 56.7f, 0);
			mapPosDic [12] [1] = new Vector3 (2, 20.15f, 0);
			mapPosDic [13] = new Dictionary<int,Vector3>();
			mapPosDic [13] [0] = new Vector3 (54.6f, 60, 0);
			mapPosDic [13] [1] = new Vector3 (8, 12.21f, 0);
			mapPosDic [14] = new Dictionary<int,Vector3>();
			mapPosDic [14] [0] = new Vector3 (68, -33.62f, 0);
			mapPosDic [14] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [15] = new Dictionary<int,Vector3>();
			mapPosDic [15] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [15] [1] = new Vector3 (78.3f, 6.17f, 0);
			mapPosDic [16] = new Dictionary<int,Vector3>();
			mapPosDic [16] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [16] [1] = new Vector3 (118f, 6.17f, 0);
			mapPosDic [17] = new Dictionary<int,Vector3>();
			mapPosDic [17] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [17] [1] = new Vector3 (118f, 6.17f, 0);
			mapPosDic [18] = new Dictionary<int,Vector3>();
			mapPosDic [18] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [18] [1] = new Vector3 (128f, 20.17f, 0);
			mapPosDic [19] = new Dictionary<int,Vector3>();
			mapPosDic [19] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [19] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [20] = new Dictionary<int,Vector3>();
			mapPosDic [20] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [20] [1] = new Vector3 (128f, 20.17f, 0);
			mapPosDic [21] = new Dictionary<int,Vector3>();
			mapPosDic [21] [0] = new Vector3 (1f, 6.17f, 0);
			mapPosDic [21] [1] = new Vector3 (129f, 6.17f, 0);
			mapPosDic [22] = new Dictionary<int,Vector3>();
			mapPosDic [22] [0] = new Vector3 (1f, 6.17f, 0);
			mapPosDic [22] [1] = new Vector3 (129f, 6.17f, 0);
			mapPosDic [23] = new Dictionary<int,Vector3>();
			mapPosDic [23] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [23] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [24] = new Dictionary<int,Vector3>();
			mapPosDic [24] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [24] [1] = new Vector3 (78.3f, 6.17f, 0);
			mapPosDic [25] = new Dictionary<int,Vector3>();
			mapPosDic [25] [0] = new Vector3 (1.5f, 5, 0);
			mapPosDic [25] [1] = new Vector3 (48f, 54f, 0);
			mapPosDic [26] = new Dictionary<int,Vector3>();
			mapPosDic [26] [0] = new Vector3 (4.8f, 6, 0);
			mapPosDic [26] [1] = new Vector3 (54.6f, 60, 0);
			mapPosDic [27] = new Dictionary<int,Vector3>();
			mapPosDic [27] [0] = new Vector3 (-2, 59, 0);
			mapPosDic [27] [1] = new Vector3 (54.6f, 6, 0);
			mapPosDic [28] = new Dictionary<int,Vector3>();
			mapPosDic [28] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [28] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [29] = new Dictionary<int,Vector3>();
			mapPosDic [29] [0] = new Vector3 (4.8f, 6, 0);
			mapPosDic [29] [1] = new Vector3 (54.6f, 60, 0);
			mapPosDic [30] = new Dictionary<int,Vector3>();
			mapPosDic [30] [0] = new Vector3 (4.8f, 59, 0);
			mapPosDic [30] [1] = new Vector3 (54.6f, 6, 0);
			mapPosDic [31] = new Dictionary<int,Vector3>();
			mapPosDic [31] [0] = new Vector3 (4.8f, 6, 0);
			mapPosDic [31] [1] = new Vector3 (54.6f, 60, 0);
			mapPosDic [32] = new Dictionary<int,Vector3>();
			mapPosDic [32] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [32] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [33] = new Dictionary<int,Vector3>();
			mapPosDic [33] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [33] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [34] = new Dictionary<int,Vector3>();
			mapPosDic [34] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [34] [1] = new Vector3 (87.4f, 6.17f, 0);
			mapPosDic [35] = new Dictionary<int,Vector3>();
			mapPosDic [35] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [35] [1] = new Vector3 (87.4f, 6.17f, 0);
			mapPosDic [36] = new Dictionary<int,Vector3>();
			mapPosDic [36] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [36] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [37] = new Dictionary<int,Vector3>();
			mapPosDic [37] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [37] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [38] = new Dictionary<int,Vector3>();
			mapPosDic [38] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [38] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [39] = new Dictionary<int,Vector3>();
			mapPosDic [39] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [39] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [40] = new Dictionary<int,Vector3>();
			mapPosDic [40] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [40] [1] = new Vector3 (118, 6.17f, 0);
			mapPosDic [41] = new Dictionary<int,Vector3>();
			mapPosDic [41] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [41] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [42] = new Dictionary<int,Vector3>();
			mapPosDic [42] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [42] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [43] = new Dictionary<int,Vector3>();
			mapPosDic [43] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [43] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [44] = new Dictionary<int,Vector3>();
			mapPosDic [44] [0] = new Vector3 (2.74f, 6.17f, 0);
			mapPosDic [44] [1] = new Vector3 (87.4f, 12.17f, 0);
			mapPosDic [45] = new Dictionary<int,Vector3>();
			mapPosDic [45] [0] = new Vector3 (11.10f, 6.17f, 0);
			mapPosDic [45] [1] = new Vector3 (81f, 6.17f, 0);
			mapPosDic [46] = new Dictionary<int,Vector3>();
			mapPosDic [46] [0] = new Vector3 (0, 7.74f, 0);
			mapPosDic [46] [1] = new Vector3 (144.67f, 7.74f, 0);
			mapPosDic [47] = new Dictionary<int,Vector3>();
			mapPosDic [47] [0] = new Vector3 (3, 6.72f, 0);
			mapPosDic [47] [1] = new Vector3 (20, -33.7f, 0);
			// Map 47 is the only map with a third position, index 2.
			mapPosDic [47] [2] = new Vector3 (150, -33.7f, 0);
			mapPosDic [48] = new Dictionary<int,Vector3>();
			mapPosDic [48] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [48] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [49] = new Dictionary<int,Vector3>();
			mapPosDic [49] [0] = new Vector3 (3, 6.72f, 0);
			mapPosDic [49] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [50] = new Dictionary<int,Vector3>();
			mapPosDic [50] [0] = new Vector3 (3f, -35, 0);
			mapPosDic [50] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [51] = new Dictionary<int,Vector3>();
			mapPosDic [51] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [51] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [52] = new Dictionary<int,Vector3>();
			mapPosDic [52] [0] = new Vector3 (3, -33.62f, 0);
			mapPosDic [52] [1] = new Vector3 (10000, -33.62f, 0);
			mapPosDic [53] = new Dictionary<int,Vector3>();
			mapPosDic [53] [0] = new Vector3 (3, -35, 0);
			mapPosDic [53] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [54] = new Dictionary<int,Vector3>();
			mapPosDic [54] [0] = new Vector3 (3, -35, 0);
			mapPosDic [54] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [55] = new Dictionary<int,Vector3>();
			mapPosDic [55] [0] = new Vector3 (3f, -35, 0);
			mapPosDic [55] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [56] = new Dictionary<int,Vector3>();
			mapPosDic [56] [0] = new Vector3 (3, -35, 0);
			mapPosDic [56] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [57] = new Dictionary<int,Vector3>();
			mapPosDic [57] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [57] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [58] = new Dictionary<int,Vector3>();
			mapPosDic [58] [0] = new Vector3 (3, -35, 0);
			mapPosDic [58] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [59] = new Dictionary<int,Vector3>();
			mapPosDic [59] [0] = new Vector3 (3, -35, 0);
			mapPosDic [59] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [60] = new Dictionary<int,Vector3>();
			mapPosDic [60] [0] = new Vector3 (3, -35, 0);
			mapPosDic [60] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [61] = new Dictionary<int,Vector3>();
			mapPosDic [61] [0] = new Vector3 (3f, -35, 0);
			mapPosDic [61] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [62] = new Dictionary<int,Vector3>();
			mapPosDic [62] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [62] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [63] = new Dictionary<int,Vector3>();
			mapPosDic [63] [0] = new Vector3 (3, -35, 0);
			mapPosDic [63] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [64] = new Dictionary<int,Vector3>();
			mapPosDic [64] [0] = new Vector3 (3, -35, 0);
			mapPosDic [64] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [65] = new Dictionary<int,Vector3>();
			mapPosDic [65] [0] = new Vector3 (3f, -35, 0);
			mapPosDic [65] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [66] = new Dictionary<int,Vector3>();
			mapPosDic [66] [0] = new Vector3 (3, -35, 0);
			mapPosDic [66] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [67] = new Dictionary<int,Vector3>();
			mapPosDic [67] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [67] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [68] = new Dictionary<int,Vector3>();
			mapPosDic [68] [0] = new Vector3 (3, -35, 0);
			mapPosDic [68] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [69] = new Dictionary<int,Vector3>();
			mapPosDic [69] [0] = new Vector3 (3, -35, 0);
			mapPosDic [69] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [70] = new Dictionary<int,Vector3>();
			mapPosDic [70] [0] = new Vector3 (3, -35, 0);
			mapPosDic [70] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [71] = new Dictionary<int,Vector3>();
			mapPosDic [71] [0] = new Vector3 (3, -35, 0);
			mapPosDic [71] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [72] = new Dictionary<int,Vector3>();
			mapPosDic [72] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [72] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [73] = new Dictionary<int,Vector3>();
			mapPosDic [73] [0] = new Vector3 (3, -35, 0);
			mapPosDic [73] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [74] = new Dictionary<int,Vector3>();
			mapPosDic [74] [0] = new Vector3 (3, -35, 0);
			mapPosDic [74] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [75] = new Dictionary<int,Vector3>();
			mapPosDic [75] [0] = new Vector3 (3, -35, 0);
			mapPosDic [75] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [76] = new Dictionary<int,Vector3>();
			mapPosDic [76] [0] = new Vector3 (3, -35, 0);
			mapPosDic [76] [1] = new Vector3 (150, -33.7f, 0);
			mapPosDic [77] = new Dictionary<int,Vector3>();
			mapPosDic [77] [0] = new Vector3 (100, -33.62f, 0);
			mapPosDic [77] [1] = new Vector3 (3, -33.62f, 0);
			mapPosDic [78] = new Dictionary<int,Vector3>();
			mapPosDic [78] [0] = new Vector3 (3, -33.62f, 0);
			mapPosDic [78] [1] = new Vector3 (10000, -33.62f, 0);
			mapPosDic [79] = new Dictionary<int,Vector3>();
			mapPosDic [79] [0] = new Vector3 (3, -33.62f, 0);
			mapPosDic [79] [1] = new Vector3 (10000, -33.62f, 0);
			//打完大魔王
			mapPosDic [80] = new Dictionary<int,Vector3>();
			// Map 80 runs the other way: index 0 sits far right at x 327.46 and index 1 at x 0.
			mapPosDic [80] [0] = new Vector3 (327.46f, 7.74f, 0);
			mapPosDic [80] [1] = new Vector3 (0, 7.74f, 0);
		}

		private void initBoxData(){
			// Values mix negative and positive, so code that reads boxDic cannot rely on their
			// sign. Re-running this method overwrites the same 18 keys.
			boxDic [1] = -5;
			boxDic [2] = -5;
			boxDic [3] = 5;
			boxDic [4] = -5;

			boxDic [5] = 13;
			boxDic [6] = 8;
			boxDic [7] = -10;

			boxDic [8] = 18;
			boxDic [9] = 12;
			boxDic [10] = -10;

			boxDic [11] = -15;
			boxDic [12] = 22;
			boxDic [13] = -20;

			boxDic [14] = -20;
			boxDic [15] = -20;
			boxDic [16] = -20;

			boxDic [17] = -20;
			boxDic [18] = -20;
		}

		/// <summary>
		/// Updates both fields and stores them through the slot-prefixed helper. For roleId 1 the
		/// keys are id_1_mapId and id_1_posId, the same keys deleteRole removes.
		/// </summary>
		public void setMapData(int mapId,int posId){
			this.mapId = mapId;
			this.posId = posId;
			PlayerPrefsSetInt ("mapId",mapId);
			PlayerPrefsSetInt ("posId",posId);
		}
		/// <summary>
		/// A slot that was never saved reads 0 for both values, which gives map 0 at position 0.
		/// </summary>
		public void getMapData(){
			mapId = PlayerPrefsGetInt ("mapId");
			posId = PlayerPrefsGetInt ("posId");
		}

		/// <summary>
		/// Marks the map for the current slot by storing 1 under csz_&lt;mapId&gt;. Nothing in this
		/// class sets the flag back to 0.
		/// </summary>
		public void setCSZ(int mapId){
			PlayerPrefsSetInt("csz_"+mapId,1);
		}
		/// <summary>
		/// Returns true only when the stored value is exactly 1. A missing key reads 0 and gives
		/// false.
		/// </summary>
		public bool getCSZ(int mapId){
			if (PlayerPrefsGetInt("csz_"+mapId) == 1) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Stores 1 under killBoss_&lt;bossId&gt; for the current slot, so each slot keeps its own
		/// set of flags.
		/// </summary>
		public void setKillBoss(int bossId){
			PlayerPrefsSetInt ("killBoss_" + bossId, 1);
		}
		/// <summary>
		/// A boss never marked in this slot reads 0 and returns false.
		/// </summary>
		public bool getKillBoss(int bossId){
			if (PlayerPrefsGetInt ("killBoss_" + bossId) == 1) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Stores 1 under openBox_&lt;boxId&gt; for the current slot.
		/// </summary>
		public void setOpenBox(int boxId){
			PlayerPrefsSetInt ("openBox_" + boxId, 1);
		}
		/// <summary>
		/// Returns true only when the stored value is exactly 1. An unopened box reads 0 and gives
		/// false.
		/// </summary>
		public bool getOpenBox(int boxId){
			if (PlayerPrefsGetInt ("openBox_" + boxId) == 1) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Builds the same "id_&lt;id&gt;_" prefix the helpers use, but for a given id rather than
		/// roleId, so any slot can be cleared. The loop bounds set what is removed: equip 0–23,
		/// killBoss 0–21, openBox 0–19. Keys outside these ranges and csz_ flags are left in place.
		/// </summary>
		public void deleteRole(int id){
			// The 24 matches the equip entries that initEquipData and saveEquipData read and
			// write.
			for (int i = 0; i < 24; i++) {
				PlayerPrefs.DeleteKey ("id_" + id + "_" + "equip" + i);
			}
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "equipNum");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "point");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "fengLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "huoLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "shuiLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "tuLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "guangLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "anLv");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "skill1");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "skill2");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "skill3");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "skill4");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "skill5");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "useSkillId");
			// Also removes datetime, useSkillId, mapId and posId. A later load of this slot then
			// reads 0 for these, and initSkillData's fallback turns useSkillId back into 1.
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "datetime");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "mapId");
			PlayerPrefs.DeleteKey ("id_" + id + "_" + "posId");
			for (int i = 0; i < 22; i++) {
				PlayerPrefs.DeleteKey ("id_" + id + "_" + "killBoss_"+i);
			}
			for (int i = 0; i < 20; i++) {
				PlayerPrefs.DeleteKey ("id_" + id + "_" + "openBox_"+i);
			}
		}
		/// <summary>
		/// Reads 24 values into heroVO.equipFS by index, from keys equip0 to equip23 of the current
		/// slot. equipNum is raised to at least 2, so a new slot starts with 2.
		/// </summary>
		public void initEquipData(){
			for (var i = 0; i < 24; i++) {
				heroVO.equipFS[i] = PlayerPrefsGetInt("equip"+i);
			}
			heroVO.equipNum = PlayerPrefsGetInt("equipNum");
			if (heroVO.equipNum < 2) {
				heroVO.equipNum = 2;
			}
		}
		/// <summary>
		/// Also stores point, so a caller that changes points while equipping does not need a
		/// separate savePoint call.
		/// </summary>
		public void saveEquipData(){
			for (var i = 0; i < 24; i++) {
				PlayerPrefsSetInt("equip"+i,heroVO.equipFS[i]);
			}
			PlayerPrefsSetInt("equipNum",heroVO.equipNum);

			PlayerPrefsSetInt("point",heroVO.point);
		}
		public void savePoint(){
			PlayerPrefsSetInt("point",heroVO.point);
		}
		/// <summary>
		/// Writes saveSkillArr index 0 to skill1 and index 4 to skill5. saveSkillArr must hold keys
		/// 0–4, or the lookup throws; initSkillData creates exactly those keys.
		/// </summary>
		public void saveSkillData(){
			PlayerPrefsSetInt("point",heroVO.point);
			PlayerPrefsSetInt("fengLv",heroVO.fengLv);
			PlayerPrefsSetInt("huoLv",heroVO.huoLv);
			PlayerPrefsSetInt("shuiLv",heroVO.shuiLv);
			PlayerPrefsSetInt("tuLv",heroVO.tuLv);
			PlayerPrefsSetInt("guangLv",heroVO.guangLv);
			PlayerPrefsSetInt("anLv",heroVO.anLv);
			PlayerPrefsSetInt ("skill1",heroVO.saveSkillArr[0]);
			PlayerPrefsSetInt ("skill2",heroVO.saveSkillArr[1]);
			PlayerPrefsSetInt ("skill3",heroVO.saveSkillArr[2]);
			PlayerPrefsSetInt ("skill4",heroVO.saveSkillArr[3]);
			PlayerPrefsSetInt ("skill5",heroVO.saveSkillArr[4]);
			PlayerPrefsSetInt ("useSkillId",useSkillId);
		}
		/// <summary>
		/// Replaces heroVO.saveSkillArr with a new dictionary of exactly five keys, 0–4, which
		/// setSaveSkill relies on through its Count. A new slot reads 0 for each entry, a value
		/// setSaveSkill treats as free. useSkillId falls back to 1 when it reads below 1.
		/// </summary>
		public void initSkillData(){
			skillIdToPicId [0] = "skillKong";
			skillIdToPicId [1] = "skill000";
			skillIdToPicId [2] = "skill006";
			skillIdToPicId [3] = "skill0011";
			skillIdToPicId [4] = "skill0021";
			skillIdToPicId [5] = "skill0024";
			heroVO.saveSkillArr = new Dictionary<int, int>();
			heroVO.saveSkillArr [0] = PlayerPrefsGetInt ("skill1");
			heroVO.saveSkillArr [1] = PlayerPrefsGetInt ("skill2");
			heroVO.saveSkillArr [2] = PlayerPrefsGetInt ("skill3");
			heroVO.saveSkillArr [3] = PlayerPrefsGetInt ("skill4");
			heroVO.saveSkillArr [4] = PlayerPrefsGetInt ("skill5");
			useSkillId = PlayerPrefsGetInt ("useSkillId");
			if (useSkillId < 1) {
				useSkillId = 1;
			}

			// Element levels read 0 for a new slot, so skillAdd then adds only the basic entry and
			// any bought skills.
			heroVO.point = PlayerPrefsGetInt("point");
			heroVO.fengLv = PlayerPrefsGetInt("fengLv");
			heroVO.huoLv = PlayerPrefsGetInt("huoLv");
			heroVO.shuiLv = PlayerPrefsGetInt("shuiLv");
			heroVO.tuLv = PlayerPrefsGetInt("tuLv");
			heroVO.guangLv = PlayerPrefsGetInt("guangLv");
			heroVO.anLv = PlayerPrefsGetInt("anLv");
		}

		/// <summary>
		/// Key bindings use PlayerPrefs keys with no slot prefix, so all slots share them.
		/// GetString returns an empty string for a missing key, and the checks below replace that
		/// with heroVO's matching _mr value.
		/// </summary>
		public void initkey(){
			heroVO.key_moveL = PlayerPrefs.GetString("key_moveL");
			heroVO.key_moveR = PlayerPrefs.GetString("key_moveR");
			heroVO.key_xlL = PlayerPrefs.GetString("key_xlL");
			heroVO.key_xlR = PlayerPrefs.GetString("key_xlR");
			heroVO.key_attack = PlayerPrefs.GetString("key_attack");
			heroVO.key_skill = PlayerPrefs.GetString("key_skill");
			heroVO.key_jump = PlayerPrefs.GetString("key_jump");
			heroVO.key_bag = PlayerPrefs.GetString("key_bag");
			heroVO.key_tf = PlayerPrefs.GetString("key_tf");
			heroVO.key_talk = PlayerPrefs.GetString("key_talk");
			heroVO.key_skill1 = PlayerPrefs.GetString("key_skill1");
			heroVO.key_skill2 = PlayerPrefs.GetString("key_skill2");
			heroVO.key_skill3 = PlayerPrefs.GetString("key_skill3");
			heroVO.key_skill4 = PlayerPrefs.GetString("key_skill4");
			heroVO.key_skill5 = PlayerPrefs.GetString("key_skill5");
			heroVO.key_esc = PlayerPrefs.GetString("key_esc");

			if(heroVO.key_moveL == null||heroVO.key_moveL == ""){
				heroVO.key_moveL = heroVO.key_moveL_mr;
			}
			if(heroVO.key_moveR == null||heroVO.key_moveR == ""){
				heroVO.key_moveR = heroVO.key_moveR_mr;
			}
			if(heroVO.key_xlL == null||heroVO.key_xlL == ""){
				heroVO.key_xlL = heroVO.key_xlL_mr;
			}
			if(heroVO.key_xlR == null||heroVO.key_xlR == ""){
				heroVO.key_xlR = heroVO.key_xlR_mr;
			}
			if(heroVO.key_attack == null||heroVO.key_attack == ""){
				heroVO.key_attack = heroVO.key_attack_mr;
			}
			if(heroVO.key_skill == null||heroVO.key_skill == ""){
				heroVO.key_skill = heroVO.key_skill_mr;
			}
			if(heroVO.key_jump == null||heroVO.key_jump == ""){
				heroVO.key_jump = heroVO.key_jump_mr;
			}
			if(heroVO.key_bag == null||heroVO.key_bag == ""){
				heroVO.key_bag = heroVO.key_bag_mr;
			}
			if(heroVO.key_tf == null||heroVO.key_tf == ""){
				heroVO.key_tf = heroVO.key_tf_mr;
			}
			if(heroVO.key_talk == null||heroVO.key_talk == ""){
				heroVO.key_talk = heroVO.key_talk_mr;
			}
			if(heroVO.key_skill1 == null||heroVO.key_skill1 == ""){
				heroVO.key_skill1 = heroVO.key_skill1_mr;
			}
			if(heroVO.key_skill2 == null||heroVO.key_skill2 == ""){
				heroVO.key_skill2 = heroVO.key_skill2_mr;
			}
			if(heroVO.key_skill3 == null||heroVO.key_skill3 == ""){
				heroVO.key_skill3 = heroVO.key_skill3_mr;
			}
			if(heroVO.key_skill4 == null||heroVO.key_skill4 == ""){
				heroVO.key_skill4 = heroVO.key_skill4_mr;
			}
			if(heroVO.key_skill5 == null||heroVO.key_skill5 == ""){
				heroVO.key_skill5 = heroVO.key_skill5_mr;
			}
			if(heroVO.key_esc == null||heroVO.key_esc == ""){
				heroVO.key_esc = heroVO.key_esc_mr;
			}
		}
			
		/// <summary>
		/// Does nothing if skillId already appears in any entry of saveSkillArr. Otherwise it
		/// writes skillId into the lowest index holding 0 and saves. If no entry is 0, nothing
		/// changes, but saveSkillData still runs. Example: {1,2,0,0,0} with skillId 3 becomes
		/// {1,2,3,0,0}.
		/// </summary>
		private void setSaveSkill(int skillId){
			int d = heroVO.saveSkillArr.Count;
			for (int a = 0; a < d; a++) {
				if (heroVO.saveSkillArr [a] == skillId) {
					return;
				}
			}
			for (int b = 0; b < d; b++) {
				if (heroVO.saveSkillArr [b] == 0) {
					heroVO.saveSkillArr [b] = skillId;
					break;
				}
			}
			saveSkillData ();
		}

		/// <summary>
		/// Order matters: skillAdd applies element bonuses first, and fushiAdd then adds slot
		/// bonuses on top. For example, fireHurt is 2 at huo level 4 and becomes 3 with slot 16. hp
		/// and mp are filled only after both steps, so the fill uses the boosted maxHp and maxMp.
		/// </summary>
		public void setMyData(){

			skillAdd ();

			fushiAdd ();

			if (isFirst) {
				heroVO.hp = heroVO.maxHp;
				heroVO.mp = heroVO.maxMp;
				isFirst = false;
			}
		}

		/// <summary>
		/// Index of the last entry written into heroVO.skillArr. Each add step increments it before
		/// writing, so entries run from 0 with no gaps.
		/// </summary>
		private int skillIndex;
		//技能优化修改
		private void skillAdd(){
			// heroVO.reBack runs before skillArr is rebuilt and before any element bonus is added.
			heroVO.reBack ();
			skillIndex = 0;
			heroVO.skillArr = new Dictionary<int, int> ();
			//普通攻击
			heroVO.skillArr [skillIndex] = 0;
			//普攻可以获取
			setSaveSkill(1);
			//火球术
			huoAdd();
			//水球
			shuiAdd();
			//石破
			tuAdd();
			//风刃
			fengAdd();
			//光球
			guangAdd();
			//暗球
			anAdd();
			//购买的技能
			if (heroVO.isBuySkill1) {
				// Bought skills 5–8 come after the element skills, so their positions depend on
				// how many element levels are above 0. Example: huo and guang at level 1 with
				// skill1 bought gives skillArr {0:0, 1:1, 2:3, 3:5}.
				skillIndex++;
				heroVO.skillArr [skillIndex] = 5;
			}
			if (heroVO.isBuySkill2) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 6;
			}
			if (heroVO.isBuySkill3) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 7;
			}
			if (heroVO.isBuySkill4) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 8;
			}
		}

		/*火*/
		private void huoAdd(){
			// Each threshold is checked on its own with >, so level 5 passes all five checks and
			// later assignments win. For example, fireHurt is set to 1 at level 2 and then
			// overwritten to 2 at level 4.
			if (heroVO.huoLv > 0) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 1;
				setSaveSkill(2);
			}
			if (heroVO.huoLv > 1) {
				//火焰
				heroVO.isFire = true;
				heroVO.fireHurt = 1;
				heroVO.fireTime = 3;
			}
			if (heroVO.huoLv > 2) {
				// This is a plain assignment, but tuAdd runs later and adds 10 at tu level 3 or
				// above. With both huo and tu at level 3 or above, dfHuo ends at 20.
				heroVO.dfHuo = 10;
			}
			if (heroVO.huoLv > 3) {
				heroVO.fireHurt = 2;
			}
			if (heroVO.huoLv > 4) {
				heroVO.addHuo = 50;
			}
		}
		/*水*/
		private void shuiAdd(){
			// Level 1 grants skill 2 with subSpeed 60 for a subSpeedTime of 2, and level 2 lowers
			// subSpeed to 40. Equipped slot 18 then adds 10 to whichever value is set.
			if (heroVO.shuiLv > 0) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 2;
				heroVO.isSubSpeed = true;
				heroVO.subSpeed = 60;
				heroVO.subSpeedTime = 2;
				setSaveSkill(3);
			}
			if (heroVO.shuiLv > 1) {
				heroVO.subSpeed = 40;
			}
			if (heroVO.shuiLv > 2) {
				// As with dfHuo, tuAdd adds 10 to this later, so shui and tu both at level 3 or
				// above give dfBing 20.
				heroVO.dfBing = 10;
			}
			if (heroVO.shuiLv > 3) {
				heroVO.subSpeedTime = 3;
			}
			if (heroVO.shuiLv > 4) {
				heroVO.addBing = 50;
			}
		}
		/*土*/
		private void tuAdd(){
			// Like fengAdd, this adds no entry to skillArr and calls no setSaveSkill. At level 5,
			// maxHp gains 10 + 20 = 30 in total, and equipped slot 2 adds another 10.
			if (heroVO.tuLv > 0) {
				heroVO.maxHp += 10;
			}
			if (heroVO.tuLv > 1) {
				heroVO.dfDu += 10;
				heroVO.dfSH += 10;
				heroVO.dfZM += 10;
			}
			if (heroVO.tuLv > 2) {
				heroVO.dfHuo += 10;
				heroVO.dfBing += 10;
				heroVO.dfTu += 10;
				heroVO.dfFeng += 10;
			}
			if (heroVO.tuLv > 3) {
				heroVO.dfLei += 10;
			}
			if (heroVO.tuLv > 4) {
				heroVO.maxHp += 20;
			}
		}
		/*风*/
		private void fengAdd(){
			// Uses ++ and +=, so its values build on whatever heroVO holds after reBack. Equipped
			// slots 10, 11 and 12 in fushiAdd add to the same chaosBJ, maxChaos and chaosLang.
			if (heroVO.fengLv > 0) {
				heroVO.isFK = true;
			}
			if (heroVO.fengLv > 1) {
				heroVO.maxChaos++;
			}
			if (heroVO.fengLv > 2) {
				heroVO.chaosLang+= 500;
			}
			if (heroVO.fengLv > 3) {
				heroVO.chaosAdd += 5;
			}
			if (heroVO.fengLv > 4) {
				heroVO.chaosBJ += 50;
			}
		}
		/*光*/
		private void guangAdd(){
			// Has only three thresholds, so levels above 3 change nothing more. The skillAddHpYC
			// of 3 set here drops to 2 when slot 15 is equipped.
			if (heroVO.guangLv > 0) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 3;
				setSaveSkill(4);
			}
			if (heroVO.guangLv > 1) {
				heroVO.skillAddHpYC = 3;
			}
			if (heroVO.guangLv > 2) {
				heroVO.skillAddHp = 10;
			}
		}
		/*暗*/
		private void anAdd(){
			// Mirrors guangAdd for mp: skill 4 at level 1, skillAddMpYC 3 at level 2 (reduced by
			// one by slot 15), and skillAddMp 20 at level 3.
			if (heroVO.anLv > 0) {
				skillIndex++;
				heroVO.skillArr [skillIndex] = 4;
				setSaveSkill(5);
			}
			if (heroVO.anLv > 1) {
				heroVO.skillAddMpYC = 3;
			}
			if (heroVO.anLv > 2) {
				heroVO.skillAddMp = 20;
			}
		}
		/*符石效果*/
		private void fushiAdd(){
			// Only entries whose value is exactly 2 count. The switch uses i + 1, so equipFS index
			// 0 is case 1 and index 23 is case 24. Most cases add to the values skillAdd set, but
			// case 9 assigns bjxx = 5 outright.
			for (int i = 0; i < heroVO.equipFS.Count; i ++) {
				if (heroVO.equipFS [i] == 2) {
					switch(i+1){
					case 15:
						heroVO.skillAddHpYC--;
						heroVO.skillAddMpYC--;
						break;
					case 16:
						heroVO.fireHurt++;
						break;
					case 17:
						heroVO.fireTime++;
						break;
					case 18:
						heroVO.subSpeed+=10;
						break;
					case 19:
						heroVO.subSpeedTime++;
						break;
					case 20:
						heroVO.isAtFire = true;
						break;
					case 21:
						heroVO.isAtBing = true;
						break;
					case 22:
						heroVO.isAtDu = true;
						break;
					case 23:
						heroVO.duHurt++;
						break;
					case 24:
						heroVO.duTime++;
						break;
					case 1:
						heroVO.at += 10;
						break;
					case 2:
						heroVO.maxHp += 10;
						break;
					case 3:
						heroVO.addHuo += 10;
						heroVO.addBing += 10;
						heroVO.addFeng += 10;
						heroVO.addGuang += 10;
						break;
					case 4:
						heroVO.dfJS += 30;
						break;
					case 5:
						heroVO.dfDu += 30;
						break;
					case 6:
						heroVO.dfZS += 30;
						break;
					case 7:
						heroVO.bj += 10;
						break;
					case 8:
						heroVO.xx += 5;
						break;
					case 9:
						heroVO.bjxx = 5;
						break;
					case 10:
						heroVO.chaosBJ += 10;
						break;
					case 11:
						heroVO.maxChaos++;
						break;
					case 12:
						heroVO.chaosLang += 500;
						break;
					case 13:
						heroVO.addHuo += 10;
						break;
					case 14:
						heroVO.addBing += 10;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only ids 0, 1, 2 and 9 set a value. Any other id falls through with 0, and the floor
		/// below raises it to 1. For ids 0–2, the base hurt grows by the matching percentage and is
		/// rounded up. Example: huoSkillHurt 10 with addHuo 50 gives ceil(10 * 1.5) = 15. Dividing
		/// by 100.0f keeps the percentage from being truncated.
		/// </summary>
		public int getSkillHurt(int skillId){
			int hurt = 0;
			switch (skillId) {
			case 0:
				hurt = (int)Mathf.Ceil (heroVO.guangqiuSkillHurt * (1+heroVO.addGuang/100.0f));
				break;
			case 1:
				hurt = (int)Mathf.Ceil (heroVO.huoSkillHurt * (1+heroVO.addHuo/100.0f));
				break;
			case 2:
				hurt = (int)Mathf.Ceil (heroVO.bingSkillHurt * (1+heroVO.addBing/100.0f));
				break;
			case 9:
				hurt = 5;
				break;
			}
			if (hurt < 1) {
				hurt = 1;
			}
			return hurt;
		}

		/// <summary>
		/// Groups 0–3 each list five levels, 100 through 500, and groups 4 and 5 list three. Asking
		/// for level index 3 or 4 in group 4 or 5 throws KeyNotFoundException.
		/// </summary>
		public void initPrice(){
			skillPriceDic [0] = new Dictionary<int, int> ();
			skillPriceDic [0] [0] = 100;
			skillPriceDic [0] [1] = 150;
			skillPriceDic [0] [2] = 200;
			skillPriceDic [0] [3] = 300;
			skillPriceDic [0] [4] = 500;

			skillPriceDic [1] = new Dictionary<int, int> ();
			skillPriceDic [1] [0] = 100;
			skillPriceDic [1] [1] = 150;
			skillPriceDic [1] [2] = 200;
			skillPriceDic [1] [3] = 300;
			skillPriceDic [1] [4] = 500;

			skillPriceDic [2] = new Dictionary<int, int> ();
			skillPriceDic [2] [0] = 100;
			skillPriceDic [2] [1] = 150;
			skillPriceDic [2] [2] = 200;
			skillPriceDic [2] [3] = 300;
			skillPriceDic [2] [4] = 500;

			skillPriceDic [3] = new Dictionary<int, int> ();
			skillPriceDic [3] [0] = 100;
			skillPriceDic [3] [1] = 150;
			skillPriceDic [3] [2] = 200;
			skillPriceDic [3] [3] = 300;
			skillPriceDic [3] [4] = 500;

			skillPriceDic [4] = new Dictionary<int, int> ();
			skillPriceDic [4] [0] = 100;
			skillPriceDic [4] [1] = 200;
			skillPriceDic [4] [2] = 500;

			skillPriceDic [5] = new Dictionary<int, int> ();
			skillPriceDic [5] [0] = 100;
			skillPriceDic [5] [1] = 200;
			skillPriceDic [5] [2] = 500;
		}


		/// <summary>
		/// All six helpers build the key as "id_" + roleId + "_" + name, so roleId 2 with "point"
		/// gives id_2_point. The getters return 0, 0f or an empty string for a key that was never
		/// saved.
		/// </summary>
		public void PlayerPrefsSetInt(string str,int data){
			PlayerPrefs.SetInt ("id_"+roleId+"_"+str , data);
		}
		public void PlayerPrefsSetFloat(string str,float data){
			PlayerPrefs.SetFloat ("id_"+roleId+"_"+str , data);
		}
		public void PlayerPrefsSetString(string str,string data){
			PlayerPrefs.SetString ("id_"+roleId+"_"+str , data);
		}
		public int PlayerPrefsGetInt(string str){
			return PlayerPrefs.GetInt ("id_"+roleId+"_"+str);
		}
		public float PlayerPrefsGetFloat(string str){
			return PlayerPrefs.GetFloat ("id_"+roleId+"_"+str);
		}
		public string PlayerPrefsGetString(string str){
			return PlayerPrefs.GetString("id_"+roleId+"_"+str);
		}
	}
}
