/*
 * Gives each event sent through Dispatcher a string constant whose value is its own name.
 * Dispatcher matches listeners to dispatches by exact string, so a sender and a listener must name
 * the same constant or spell the identical literal.
 */
namespace Assets.scripts.@global
{
	/// <summary>
	/// The names of the events the scripts send through Dispatcher.
	/// </summary>
	public class GlobalEvent
	{
		public const string ACTION_ATTACK = "ACTION_ATTACK";
		public const string CAMERA_INIT = "CAMERA_INIT";
		public const string CHANGE_BOSS_HP = "CHANGE_BOSS_HP";
		public const string CHANGE_CHAOS = "CHANGE_CHAOS";
		public const string CHANGE_HP = "CHANGE_HP";
		public const string CHANGE_MP = "CHANGE_MP";
		public const string CHANGE_SKILL = "CHANGE_SKILL";
		public const string CHANGE_YC = "CHANGE_YC";
		public const string CLOSE_TALK = "CLOSE_TALK";
		/// <summary>
		/// Most control names come in pairs, a start and an _OVER: left, right, their _XL forms and
		/// jump. Attack and talk have no partner, and the skill input is split into START and
		/// RELEASE.
		/// </summary>
		public const string CTR_ATTACK = "CTR_ATTACK";
		public const string CTR_JUMP = "CTR_JUMP";
		public const string CTR_JUMP_OVER = "CTR_JUMP_OVER";
		public const string CTR_LEFT = "CTR_LEFT";
		public const string CTR_LEFT_OVER = "CTR_LEFT_OVER";
		public const string CTR_LEFT_XL = "CTR_LEFT_XL";
		public const string CTR_LEFT_XL_OVER = "CTR_LEFT_XL_OVER";
		public const string CTR_RIGHT = "CTR_RIGHT";
		public const string CTR_RIGHT_OVER = "CTR_RIGHT_OVER";
		public const string CTR_RIGHT_XL = "CTR_RIGHT_XL";
		public const string CTR_RIGHT_XL_OVER = "CTR_RIGHT_XL_OVER";
		public const string CTR_SKILL_RELEASE = "CTR_SKILL_RELEASE";
		public const string CTR_SKILL_START = "CTR_SKILL_START";
		public const string CTR_TALK = "CTR_TALK";
		public const string FYZHENGPING = "FYZHENGPING";
		public const string FY_EFF_OVER = "FY_EFF_OVER";
		public const string FY_EFF_START = "FY_EFF_START";
		/// <summary>
		/// The stop-point move has three separate names, the request and its _OK and _OVER
		/// follow-ups; a listener on one hears none of the others.
		/// </summary>
		public const string MOVE_TO_STOP_POINT = "MOVE_TO_STOP_POINT";
		public const string MOVE_TO_STOP_POINT_OK = "MOVE_TO_STOP_POINT_OK";
		public const string MOVE_TO_STOP_POINT_OVER = "MOVE_TO_STOP_POINT_OVER";
		public const string MY_ATTACK_OK = "MY_ATTACK_OK";
		public const string REMOVE_BOSS_HP = "REMOVE_BOSS_HP";
		public const string REMOVE_YC = "REMOVE_YC";
		public const string SCENE_DELETE = "SCENE_DELETE";
		public const string SCENE_REMOVE = "SCENE_REMOVE";
		public const string SCENE_REMOVE_LOSE = "SCENE_REMOVE_LOSE";
		public const string SHOW_BOSS_HP = "SHOW_BOSS_HP";
		public const string SHOW_CTR_UI = "SHOW_CTR_UI";
		public const string SHOW_LA_UI = "SHOW_LA_UI";
		public const string SHOW_SAVE_UI = "SHOW_SAVE_UI";
		public const string SHOW_START_UI = "SHOW_START_UI";
		public const string SHOW_YC = "SHOW_YC";
		public const string SKILL_OVER = "SKILL_OVER";
		public const string UI_INIT_OK = "UI_INIT_OK";
		public const string UI_SHOW_OK = "UI_SHOW_OK";
		/// <summary>
		/// ZHENGPING and ZHENGPING3 are distinct keys, so a dispatch of one reaches no listener of
		/// the other.
		/// </summary>
		public const string ZHENGPING = "ZHENGPING";
		public const string ZHENGPING3 = "ZHENGPING3";
	}
}
