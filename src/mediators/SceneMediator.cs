/*
 * Runs one map scene. On start it creates the UI panels, the hero and an optional boss, and hides
 * opened boxes and removeQiangArr. Each frame it works out which object the hero stands within 2
 * units of: paiziArr, npcArr, csArr, boxArr, the defeated boss, csz or csz_no. It stores the
 * category in kind and the index in type. A CTR_TALK event then acts on that pair, and the
 * CLOSE_TALK and SCENE_DELETE listeners finish NPC removals and map loads. The boss fight runs as
 * a chain of Dispatcher events and invoke timers: approach, stop point, AI start, defeat, optional
 * seal, then the reward reveal.
 */
using Assets.scripts.control;
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.scripts.mediators
{
    public class SceneMediator : GameBaseMediator
    {
        /// <summary>
        /// These are string-table keys shown when UI_SHOW_OK arrives; a key of 0 or less skips the
        /// message. sceneStartBossStr is also skipped once bossId is recorded as killed.
        /// </summary>
        public int sceneStartStr;
        public int sceneStartBossStr;
        /// <summary>
        /// paiziArr pairs by index with paiziStrArr, which holds the message key shown on a kind 0
        /// talk; a key of 0 or less shows nothing.
        /// </summary>
        public GameObject[] paiziArr = null;
        public int[] paiziStrArr = null;
        /// <summary>
        /// npcArr is indexed in step with npcGTHArr, npcIdArr (the suffix of the npcName_ key),
        /// npcStrArr (the message key) and npcTalkOverRemove (true makes the NPC vanish with an
        /// effect after its talk closes).
        /// </summary>
        public GameObject[] npcArr = null;
        public GameObject[] npcGTHArr = null;
        public int[] npcIdArr = null;
        public int[] npcStrArr = null;
        public bool[] npcTalkOverRemove = null;
        /// <summary>
        /// csArr is indexed in step with csMapIdArr and csMapPosArr (the target map and point
        /// handed to setMapData) and with csMapIsCtrArr. When csMapIsCtrArr is false, walking up to
        /// the entry starts the transition at once, with no prompt.
        /// </summary>
        public GameObject[] csArr = null;
        public int[] csMapIdArr = null;
        public int[] csMapPosArr = null;
        public bool[] csMapIsCtrArr = null;
        private GameObject tsPanel = null;
        private GameObject tsWord = null;
        private GameObject talkPanel = null;
        private GameObject changeTalkPanel = null;
        private GameObject mapUIPanel = null;
        /// <summary>
        /// A bossId of 0 or below means the scene has no boss. Otherwise the id picks the prefab
        /// boss/m_boss_{id}, the kill record and the name key bossName{id}.
        /// </summary>
        public int bossId;
        public Vector3 bossPos = new Vector3();
        public int bossStartTalk;
        public int bossDeathTalk;
        /// <summary>
        /// isMayFY becomes true after a defeat with isFY set. It makes the boss selectable as kind
        /// 4, so a talk press can start the seal sequence.
        /// </summary>
        private bool isMayFY = false;
        public int bossFYTalk;
        private GameObject bossObj = null;
        /// <summary>
        /// Latches the first time the hero comes within 23 units, so the approach events fire only
        /// once.
        /// </summary>
        private bool isBossRun = false;
        /// <summary>
        /// boxArr pairs by index with boxIdArr; boxes whose ids are in the opened record are hidden
        /// at start.
        /// </summary>
        public GameObject[] boxArr = null;
        public int[] boxIdArr = null;
        /// <summary>
        /// These objects are hidden at start and again after the boss dies; they are shown only
        /// while the boss fight runs.
        /// </summary>
        public GameObject[] removeQiangArr = null;
        /// <summary>
        /// Position sent with MOVE_TO_STOP_POINT when the boss fight begins.
        /// </summary>
        public Vector3 stopPoint = new Vector3();
        public GameObject csz = null;
        public GameObject csz_no = null;
        /// <summary>
        /// Message key for the confirmation shown before leaving through csArr to a higher map id,
        /// or from map 79; 0 disables it.
        /// </summary>
        public int removeTalk;
        private bool isRemoveTalk = false;
        /// <summary>
        /// Delay handed to invoke for timeUpHandler; 0 or less disables it. Until then
        /// csArr[timeUpCSId] stays hidden.
        /// </summary>
        public float time;
        public int timeUpNpcId;
        public int timeUpTalk;
        public int timeUpCSId;
        private GameObject bossBGM = null;
        private bool isShowOK = false;
        /// <summary>
        /// kind is the category of the selected object: 0 paiziArr, 1 npcArr, 2 csArr, 3 boxArr, 4
        /// boss, 5 csz, 6 csz_no. type is its index in that array, and type -1 means nothing is
        /// selected. kind keeps its last value after type is cleared.
        /// </summary>
        private int kind = -1;
        private int type = -1;
        /// <summary>
        /// bossKillCsId indexes the csArr entry revealed after the boss dies, and bossKillNpcId the
        /// npcArr entry (with its npcGTHArr entry) revealed with an effect; -1 disables each. The
        /// NPC is hidden at start even when the boss was already killed.
        /// </summary>
        public int bossKillCsId = -1;
        public int bossKillNpcId = -1;
        /// <summary>
        /// Index into csArr, shown when an NPC with npcTalkOverRemove disappears and hidden at
        /// start while the boss lives; -1 disables it.
        /// </summary>
        public int npcRemoveCsId = -1;
        /// <summary>
        /// When true, a defeated boss must be sealed through a kind 4 talk before the reward
        /// appears. When false, the reward follows bossDeath after a 1 delay.
        /// </summary>
        public bool isFY = true;

        //角色死亡的y限制
        public float deathY = -1000;
        /// <summary>
        /// Order matters here: creatHero stores myHero before creatBoss compares the boss's x
        /// against it. mapUIPanel is created only when it is not already set.
        /// </summary>
        protected override void init()
        {
            tsPanel = CreatUI.getInstance().creatPanel("ui/tsPanel", "UI Root/Camera");
            talkPanel = CreatUI.getInstance().creatPanel("ui/talkPanel", "UI Root/Camera");
            changeTalkPanel = CreatUI.getInstance().creatPanel("ui/ChangeSceneTalk", "UI Root/Camera");

            tsWord = CreatUI.getInstance().creatPanel("ui/tsWord", "UI Root/Camera");
            tsWord.GetComponent<UIPanel>().alpha = 0;
            if (!mapUIPanel)
            {
                mapUIPanel = CreatUI.getInstance().creatPanel("ui/mapPanel", "UI Root/Camera");
                mapUIPanel.transform.localPosition = new Vector3(0, 1080, 0);
            }

            creatHero();

            creatBoss();

            showBox();

            removeQiang();

            showCSZ();

            Dispatcher.getInstance().addEventListener(GlobalEvent.CTR_TALK,talkHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_DELETE, deleteOKHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.REMOVE_BOSS_HP, bossDeathHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.CLOSE_TALK, closeTalkHandler);
            Dispatcher.getInstance().addEventListener(GlobalEvent.MOVE_TO_STOP_POINT_OK, moveToStopPointOKHandler);

            // UI_INIT_OK is sent through removeHei, handed to invoke with 0.3, rather than being
            // dispatched directly from init.
            invoke(removeHei, 0.3f);
            if (time>0)
            {
                invoke(timeUpHandler, time);
                if (timeUpCSId >= 0)
                {
                    csArr[timeUpCSId].SetActive(false);
                }
            }
        }
        private void removeHei(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.UI_INIT_OK);
        }
        /// <summary>
        /// Removes every listener added in init, so the shared Dispatcher keeps no handlers of a
        /// destroyed scene object.
        /// </summary>
        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CTR_TALK, talkHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.UI_SHOW_OK, showOKHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_DELETE, deleteOKHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.REMOVE_BOSS_HP, bossDeathHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.CLOSE_TALK, closeTalkHandler);
            Dispatcher.getInstance().removeEventListener(GlobalEvent.MOVE_TO_STOP_POINT_OK, moveToStopPointOKHandler);
        }
        /// <summary>
        /// Reveals the delayed csArr entry and shows timeUpTalk under the name key
        /// npcName_{timeUpNpcId}.
        /// </summary>
        private void timeUpHandler(GameObject obj)
        {
            if (timeUpCSId>=0)
            {
                csArr[timeUpCSId].SetActive(true);
            }
            talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[timeUpTalk], GamePorxy.getInstance().getLanguage()["npcName_" + timeUpNpcId]);
        }
        /// <summary>
        /// Shows csz and hides csz_no when getCSZ reports the current mapId, and does the reverse
        /// otherwise. It does nothing unless both are assigned. The kind 6 talk calls it again
        /// after setCSZ, so the swap appears at once.
        /// </summary>
        private void showCSZ()
        {
            if (csz != null && csz_no != null)
            {
                if (GamePorxy.getInstance().getCSZ(GamePorxy.getInstance().mapId))
                {
                    csz.SetActive(true);
                    csz_no.SetActive(false);
                }
                else
                {
                    csz.SetActive(false);
                    csz_no.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Listener for MOVE_TO_STOP_POINT_OK, the reply to the event bossDisRun sends. It starts
        /// the boss music as a child object (destroyed in bossDeathHandler), shows the optional
        /// opening line, then starts BossAIBase.
        /// </summary>
        private void moveToStopPointOKHandler(GEvent evt)
        {
            bossBGM = CreatUI.getInstance().creatObj("sounds/music/bossMusic", transform);
            if (bossStartTalk>0)
            {
                talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[bossStartTalk], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);
            }
            bossObj.GetComponent<BossAIBase>().run();
        }
        /// <summary>
        /// Counterpart of removeQiang; null entries are skipped.
        /// </summary>
        private void showQiang()
        {
            if (removeQiangArr == null)
            {
                return;
            }
            for (int i = 0, iLen = removeQiangArr.Length; i < iLen; i++)
            {
                if (removeQiangArr[i] != null)
                {
                    removeQiangArr[i].SetActive(true);
                }
            }
        }
        private void removeQiang()
        {
            if (removeQiangArr == null)
            {
                return;
            }
            for (int i = 0, iLen = removeQiangArr.Length; i < iLen; i++)
            {
                if (removeQiangArr[i]!=null)
                {
                    removeQiangArr[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// Listener for CLOSE_TALK. If deleteOKHandler left a pending map-change confirmation,
        /// closing it loads csMapIdArr[type]. Otherwise only an NPC talk (kind 1) with
        /// npcTalkOverRemove set has an effect.
        /// </summary>
        private void closeTalkHandler(GEvent evt)
        {
            if (isRemoveTalk)
            {
                isRemoveTalk = false;
                GamePorxy.getInstance().clearEnemy();
                GamePorxy.getInstance().setMapData(csMapIdArr[type],csMapPosArr[type]);
                SceneManager.LoadSceneAsync("map" + csMapIdArr[type]);
            }
            else
            {
                switch (kind)
                {
                    case 1:
                        // type is -1 once the hero has walked away from the NPC.
                        if (type >= 0 && npcTalkOverRemove[type])
                        {
                            // The effect goes under this object's parent at the NPC's local
                            // position, with this object's rotation and scale 2.
                            GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
                            eff.transform.eulerAngles = transform.eulerAngles;
                            eff.transform.localScale = new Vector3(2, 2, 2);
                            eff.transform.localPosition = npcArr[type].transform.localPosition;
                            if (npcGTHArr!=null)
                            {
                                npcGTHArr[type].SetActive(false);
                            }
                            if (npcArr!=null)
                            {
                                npcArr[type].SetActive(false);
                            }
                            if (npcRemoveCsId>=0)
                            {
                                csArr[npcRemoveCsId].SetActive(true);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Spawns the hero at mapPosDic[mapId][posId] and publishes it as GamePorxy.myHero, which
        /// every proximity check and the boss code read.
        /// </summary>
        private void creatHero()
        {
            GameObject hero = CreatUI.getInstance().creatObj("hero/myHeroW", transform);
            hero.name = "myHero";
            hero.transform.localPosition = GamePorxy.getInstance().mapPosDic[GamePorxy.getInstance().mapId][GamePorxy.getInstance().posId];
            GamePorxy.getInstance().myHero = hero;

            // Only spawn points 0 and 1 affect facing: the hero is turned 180° about Y when its
            // spawn point lies right of the other point. Example: point 0 at x 10 and point 1 at x
            // 2 with posId 0 gives 10 > 2, so it is turned; with posId 1, 2 > 10 is false and the
            // default rotation stays.
            if (GamePorxy.getInstance().posId == 0)
            {
                Vector3 sp1 = GamePorxy.getInstance().mapPosDic[GamePorxy.getInstance().mapId][1];
                Vector3 sp2 = GamePorxy.getInstance().mapPosDic[GamePorxy.getInstance().mapId][0];
                if (sp2.x > sp1.x)
                {
                    hero.transform.eulerAngles = new Vector3(0, 180, 0);
                }
            }
            else if (GamePorxy.getInstance().posId == 1)
            {
                Vector3 sp1 = GamePorxy.getInstance().mapPosDic[GamePorxy.getInstance().mapId][1];
                Vector3 sp2 = GamePorxy.getInstance().mapPosDic[GamePorxy.getInstance().mapId][0];
                if (sp1.x > sp2.x)
                {
                    hero.transform.eulerAngles = new Vector3(0, 180, 0);
                }
            }
        }
        /// <summary>
        /// Listener for REMOVE_BOSS_HP; the payload is a boss id, and only this scene's bossId
        /// counts. It ends the fight at once: walls hidden, MOVE_TO_STOP_POINT_OVER sent, music
        /// removed, and hero HP and MP refilled and broadcast. With isFY, the death line follows
        /// after 2.5 and enables sealing; otherwise the boss is flagged for removal and bossDeath
        /// runs after 1.
        /// </summary>
        private void bossDeathHandler(GEvent evt)
        {
            int id = (int)evt.data;
            if (bossId == id)
            {
                if (isFY)
                {
                    invoke(bossDeathTalkHandler, 2.5f);
                }
                else
                {
                    bossObj.GetComponent<ActionMediator>().isRemoveBoss = true;
                    invoke(bossDeath, 1);
                }
                removeQiang();

                Dispatcher.getInstance().dispatchEvent(GlobalEvent.MOVE_TO_STOP_POINT_OVER);
                if (bossBGM)
                {
                    Destroy(bossBGM);
                }
                // HP is written to ActionMediator first and copied into heroVO, so both hold
                // maxHp; MP lives only in heroVO.
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp = GamePorxy.getInstance().heroVO.maxHp;
                GamePorxy.getInstance().heroVO.hp = GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp;
                GamePorxy.getInstance().heroVO.mp = GamePorxy.getInstance().heroVO.maxMp;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_HP);
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.CHANGE_MP);
                CreatUI.getInstance().creatObj("sounds/winSound", transform);
            }
        }
        /// <summary>
        /// Shows the death line and sets isMayFY, which lets gameUpdate offer the boss as kind 4.
        /// </summary>
        private void bossDeathTalkHandler(GameObject obj)
        {
            isMayFY = true;
            if (bossDeathTalk>0)
            {
                talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[bossDeathTalk], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);            
            }
        }
        /// <summary>
        /// Reveals the post-boss rewards: csArr[bossKillCsId], and the bossKillNpcId NPC with an
        /// effect. If a death line is set, it is shown and the reveal waits 0.5 through showYC.
        /// After a seal, showFYOver has already zeroed bossDeathTalk, so the line is not shown
        /// twice.
        /// </summary>
        private void bossDeath(GameObject obj)
        {
            if (bossDeathTalk>0)
            {
                invoke(showYC, 0.5f);
                talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[bossDeathTalk], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);
            }
            else
            {
                if (bossKillCsId>=0)
                {
                    csArr[bossKillCsId].SetActive(true);
                }
                if (bossKillNpcId >= 0)
                {
                    npcArr[bossKillNpcId].SetActive(true);
                    if (npcGTHArr[bossKillNpcId] != null)
                    {
                        npcGTHArr[bossKillNpcId].SetActive(true);
                    }
                    GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
                    eff.transform.eulerAngles = transform.eulerAngles;
                    eff.transform.localScale = new Vector3(2, 2, 2);
                    eff.transform.localPosition = npcArr[bossKillNpcId].transform.localPosition;
                }
            }
        }
        /// <summary>
        /// Same reveal as the no-line branch of bossDeath, run through invoke.
        /// </summary>
        private void showYC(GameObject obj)
        {
            if (bossKillCsId >= 0)
            {
                csArr[bossKillCsId].SetActive(true);
            }
            if (bossKillNpcId >= 0)
            {
                npcArr[bossKillNpcId].SetActive(true);
                if (npcGTHArr[bossKillNpcId] != null)
                {
                    npcGTHArr[bossKillNpcId].SetActive(true);
                }
                GameObject eff = CreatUI.getInstance().creatObj("eff/boss_remove", transform.parent);
                eff.transform.eulerAngles = transform.eulerAngles;
                eff.transform.localScale = new Vector3(2, 2, 2);
                eff.transform.localPosition = npcArr[bossKillNpcId].transform.localPosition;
            }
        }
        /// <summary>
        /// For a boss not yet killed, the boss is spawned at bossPos, turned to face the hero when
        /// it stands to the hero's right, and csArr[bossKillCsId] is hidden until bossDeath. For a
        /// killed boss, nothing is spawned and that entry keeps its scene state.
        /// </summary>
        private void creatBoss()
        {
            if (bossId <= 0)
            {
                return;
            }

            if (!GamePorxy.getInstance().getKillBoss(bossId))
            {
                bossObj = CreatUI.getInstance().creatObj("boss/m_boss_"+bossId, transform);
                bossObj.transform.localPosition = bossPos;
                if (bossObj.transform.localPosition.x > GamePorxy.getInstance().myHero.transform.localPosition.x)
                {
                    bossObj.transform.eulerAngles = new Vector3(0, 180, 0);
                }
                if (bossKillCsId >= 0)
                {
                    csArr[bossKillCsId].SetActive(false);
                }
            }

            // The reward NPC is hidden in both cases, but csArr[npcRemoveCsId] is hidden only
            // while the boss lives.
            if (bossKillNpcId >= 0)
            {
                npcArr[bossKillNpcId].SetActive(false);
                if (npcGTHArr[bossKillNpcId] != null)
                {
                    npcGTHArr[bossKillNpcId].SetActive(false);
                }
                if (npcRemoveCsId>=0 && !GamePorxy.getInstance().getKillBoss(bossId))
                {
                    csArr[npcRemoveCsId].SetActive(false);
                }
            }
        }
        /// <summary>
        /// Hides every box whose id getOpenBox reports as opened, matching boxArr to boxIdArr by
        /// index.
        /// </summary>
        private void showBox()
        {
            if (boxIdArr == null)
            {
                return;
            }
            for (int i = 0, iLen = boxIdArr.Length; i < iLen; i++)
            {
                if (GamePorxy.getInstance().getOpenBox(boxIdArr[i]))
                {
                    boxArr[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// Listener for SCENE_DELETE with a bool payload. true clears enemies and reloads the
        /// current map with the hero's HP and MP refilled. false continues the selected kind: 2
        /// loads the csArr target, 5 reloads the current map at the current posId.
        /// </summary>
        private void deleteOKHandler(GEvent evt)
        {
            bool isSize = (bool)evt.data;
            if (isSize)
            {
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp = GamePorxy.getInstance().heroVO.maxHp;
                GamePorxy.getInstance().heroVO.hp = GamePorxy.getInstance().heroVO.maxHp;
                GamePorxy.getInstance().heroVO.mp = GamePorxy.getInstance().heroVO.maxMp;
                GamePorxy.getInstance().clearEnemy();
                SceneManager.LoadSceneAsync("map" + GamePorxy.getInstance().mapId);
            }
            else
            {
                switch (kind)
                {
                    case 2:
                        // A confirmation is needed only when the target map id is higher than the
                        // current one, or when leaving map 79. It sets isRemoveTalk and returns,
                        // leaving the load to closeTalkHandler. Example: mapId 40 with target 41
                        // prompts; target 39 loads now.
                        if (removeTalk>0)
                        {
                            if (csMapIdArr[type] > GamePorxy.getInstance().mapId||GamePorxy.getInstance().mapId==79)
                            {
                                isRemoveTalk = true;
                                changeTalkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[removeTalk], "");
                                return;
                            }
                        }

                        GamePorxy.getInstance().clearEnemy();
                        // From maps 77, 72, 67, 62 or 57, once bosses 14, 15, 16, 18 and 19 are
                        // all killed, the exit goes to map 78 at point 0 instead of its own
                        // target.
                        if (GamePorxy.getInstance().mapId == 77 || GamePorxy.getInstance().mapId == 72 || GamePorxy.getInstance().mapId == 67 || GamePorxy.getInstance().mapId == 62 || GamePorxy.getInstance().mapId == 57)
                        {
                            if (GamePorxy.getInstance().getKillBoss(14) && GamePorxy.getInstance().getKillBoss(15) && GamePorxy.getInstance().getKillBoss(16) && GamePorxy.getInstance().getKillBoss(18) && GamePorxy.getInstance().getKillBoss(19))
                            {
                                GamePorxy.getInstance().setMapData(78, 0);
                                SceneManager.LoadSceneAsync("map78");
                                return;
                            }
                        }
                        GamePorxy.getInstance().setMapData(csMapIdArr[type], csMapPosArr[type]);
                        // The scene name is "map" plus the id, so id 12 loads map12.
                        SceneManager.LoadSceneAsync("map" + csMapIdArr[type]);
                        break;
                    case 5:
                        GamePorxy.getInstance().clearEnemy();
                        GamePorxy.getInstance().setMapData(GamePorxy.getInstance().mapId, GamePorxy.getInstance().posId);
                        SceneManager.LoadSceneAsync("map" + GamePorxy.getInstance().mapId);
                        break;
                }
            }
        }
        /// <summary>
        /// Listener for UI_SHOW_OK. Shows the opening messages and sets isShowOK, which bossDisRun
        /// requires before it can start the fight.
        /// </summary>
        private void showOKHandler(GEvent evt)
        {
            if (sceneStartStr > 0)
            {
                tsPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[sceneStartStr], "");
            }
            if (sceneStartBossStr > 0 && !GamePorxy.getInstance().getKillBoss(bossId))
            {
                talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[sceneStartBossStr], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);
            }
            isShowOK = true;
        }
        /// <summary>
        /// Listener for CTR_TALK. Acts on the kind and type chosen by showTSWord, and ignores the
        /// press when nothing is selected.
        /// </summary>
        private void talkHandler(GEvent evt)
        {
            if (type < 0)
            {
                return;
            }
            switch (kind)
            {
                case 0:
                    if (paiziStrArr[type] > 0)
                    {
                        tsPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[paiziStrArr[type]], "");
                    }
                    break;
                case 1:
                    if (npcStrArr[type] > 0)
                    {
                        talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[npcStrArr[type]], GamePorxy.getInstance().getLanguage()["npcName_"+npcIdArr[type]]);
                    }
                    break;
                case 2:
                    // On map 79 with a death line set, a csArr entry shows that line with
                    // TSUIMediator.type 2 instead of starting the transition.
                    if (GamePorxy.getInstance().mapId == 79 && bossDeathTalk>0)
                    {
                        talkPanel.GetComponent<TSUIMediator>().type = 2;
                        talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[bossDeathTalk], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);
                    }
                    else
                    {
                        CreatUI.getInstance().creatObj("sounds/csSound", transform);
                        Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE);
                    }
                    break;
                case 3:
                    // A negative boxDic value -n spawns n physics items from the box, so -3 gives
                    // 3. A positive value n marks equipFS[n - 1] as owned, saves, and opens
                    // ItemPanel.
                    int bit = GamePorxy.getInstance().boxDic[boxIdArr[type]];
                    if (bit < 0)
                    {
                        for (int i = 0, boxLen = 0 - bit; i < boxLen; i++)
                        {
                            GameObject box = CreatUI.getInstance().creatObj("item/chaosItem", transform);
                            box.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                            box.transform.position = boxArr[type].transform.position;
                            // Integer Random.Range excludes the upper bound: the upward force is
                            // 700–899 and the sideways force 100–499. Range(0, 2) gives 0 or 1, so
                            // left and right are equally likely.
                            int m = UnityEngine.Random.Range(700, 900);
                            box.GetComponent<Rigidbody2D>().AddForce(Vector3.up*m);
                            if (UnityEngine.Random.Range(0, 2)>=1)
                            {
                                int n = UnityEngine.Random.Range(100, 500);
                                box.GetComponent<Rigidbody2D>().AddForce(Vector3.left * n);
                            }
                            else
                            {
                                int n = UnityEngine.Random.Range(100, 500);
                                box.GetComponent<Rigidbody2D>().AddForce(Vector3.right * n);
                            }
                        }
                    }
                    else
                    {
                        GamePorxy.getInstance().heroVO.equipFS[bit - 1] = 1;
                        GamePorxy.getInstance().saveEquipData();

                        GameObject panel = CreatUI.getInstance().creatPanel("ui/ItemPanel", "UI Root/Camera");
                        panel.GetComponent<ItemUIMediator>().setMsg(bit);
                    }
                    CreatUI.getInstance().creatObj("sounds/openBoxSound", transform);
                    // Recording the box as opened makes showBox hide it on later loads.
                    GamePorxy.getInstance().setOpenBox(boxIdArr[type]);
                    boxArr[type].SetActive(false);
                    break;
                case 4:
                    if (isMayFY)
                    {
                        // Clearing isMayFY, type and the prompt first keeps the boss from being
                        // selected again while the seal runs.
                        isMayFY = false;
                        type = -1;
                        tsWord.GetComponent<TSWordMediator>().remove();
                        if (bossFYTalk>0)
                        {
                            invoke(showFYEff, 0.5f);
                            talkPanel.GetComponent<TSUIMediator>().setMsg(GamePorxy.getInstance().stringMsg.strMsgDic[bossFYTalk], GamePorxy.getInstance().getLanguage()["bossName" + bossId]);
                        }
                        else
                        {
                            showFYEff();
                        }
                    }
                    break;
                case 5:
                    // A timeScale of 0 stops time-scaled updates while the map UI is open.
                    Time.timeScale = 0;
                    CreatUI.getInstance().creatObj("sounds/openUISound", transform);
                    mapUIPanel.GetComponent<MapUIMediator>().showMap();
                    break;
                case 6:
                    // Records the current mapId so getCSZ turns true, and showCSZ then swaps
                    // csz_no for csz at once.
                    CreatUI.getInstance().creatObj("sounds/cszSound", transform);
                    GamePorxy.getInstance().setCSZ(GamePorxy.getInstance().mapId);
                    showCSZ();
                    break;
            }
        }
        /// <summary>
        /// Seal sequence: flags the boss for removal, sends the effect events, and runs showFYOver
        /// after 3. The optional parameter lets it be called both directly and through invoke.
        /// </summary>
        private void showFYEff(GameObject obj=null)
        {
            CreatUI.getInstance().creatObj("sounds/fengyinSound", transform);
            bossObj.GetComponent<ActionMediator>().isRemoveBoss = true;
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.FY_EFF_START, 0.004f);
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.FYZHENGPING, 150);
            invoke(showFYOver, 3);
        }
        /// <summary>
        /// Ends the effect and zeroes bossDeathTalk, so bossDeath, run after 1, reveals the rewards
        /// without repeating the line.
        /// </summary>
        private void showFYOver(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.FY_EFF_OVER);
            bossDeathTalk = 0;
            invoke(bossDeath, 1);
        }
        /// <summary>
        /// The checks run in the fixed order 0 to 6 each frame, so when several objects are in
        /// range, the first category and lowest index reached takes the selection. The boss is
        /// offered only after its defeat, and csz and csz_no only when both are assigned.
        /// </summary>
        protected override void gameUpdate()
        {
            showTSWord(paiziArr, 0);
            showTSWord(npcArr, 1);
            showTSWord(csArr, 2);
            showTSWord(boxArr, 3);
            if (isMayFY)
            {
                showTSWord(new GameObject[] { bossObj }, 4);
            }
            if (csz != null && csz_no != null)
            {
                showTSWord(new GameObject[] { csz }, 5);
                showTSWord(new GameObject[] { csz_no }, 6);
            }

            bossDisRun();
            deathYHandler();
        }
        /// <summary>
        /// Falling to or below deathY (default -1000) subtracts the hero's whole current HP.
        /// </summary>
        private void deathYHandler()
        {
            if (GamePorxy.getInstance().myHero==null)
            {
                return;
            }
            //角色死亡的y限制
            if (GamePorxy.getInstance().myHero.transform.localPosition.y <= deathY)
            {
                GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().subHp(GamePorxy.getInstance().myHero.GetComponent<ActionMediator>().hp, false, false, false, false);
            }
        }
        /// <summary>
        /// Selects objArr[i] when it is active and within 2 world units of the hero, provided
        /// nothing is selected and the prompt is hidden. Clears the selection and hides the prompt
        /// once the selected object is out of range or inactive. Every iteration also moves tsWord
        /// to the hero's main-camera viewport point mapped into the UI camera, 0.5 higher.
        /// </summary>
        private void showTSWord(GameObject[] objArr, int kind)
        {
            if (GamePorxy.getInstance().myHero == null || objArr == null)
            {
                return;
            }
            for (int i = 0, iLen = objArr.Length; i < iLen; i++)
            {
                if ((objArr[i].transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 2 && objArr[i].active)
                {
                    if (type == -1 && !tsWord.GetComponent<TSWordMediator>().isShow)
                    {
                        this.kind = kind;
                        type = i;
                        // Entries with csMapIsCtrArr false start the transition on contact,
                        // without showing a prompt.
                        if (kind == 2 && !csMapIsCtrArr[type])
                        {
                            CreatUI.getInstance().creatObj("sounds/csSound", transform);
                            Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE);
                        }
                        else
                        {
                            tsWord.GetComponent<TSWordMediator>().show(kind);
                        }
                    }
                }
                else
                {
                    // A selection is cleared only by the check for its own kind and index, and
                    // only while the prompt is showing.
                    if (this.kind == kind && type == i)
                    {
                        if (tsWord.GetComponent<TSWordMediator>().isShow)
                        {
                            type = -1;
                            tsWord.GetComponent<TSWordMediator>().remove();
                        }
                    }
                }

                Vector3 cpos = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToViewportPoint(GamePorxy.getInstance().myHero.transform.position);
                tsWord.transform.position = GameObject.Find("UI Root/Camera").GetComponent<Camera>().ViewportToWorldPoint(cpos);
                tsWord.transform.position = new Vector3(tsWord.transform.position.x, tsWord.transform.position.y + 0.5f, 0);
            }
        }
        /// <summary>
        /// Starts the fight once, and only when a boss exists, the hero exists and UI_SHOW_OK has
        /// arrived. Within 23 units it shows the boss HP, raises removeQiangArr and sends stopPoint
        /// with MOVE_TO_STOP_POINT, whose OK reply runs moveToStopPointOKHandler.
        /// </summary>
        private void bossDisRun()
        {
            if (isBossRun || bossObj == null || GamePorxy.getInstance().myHero == null || !isShowOK)
            {
                return;
            }
            if ((bossObj.transform.position - GamePorxy.getInstance().myHero.transform.position).magnitude < 23f)
            {
                isBossRun = true;
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SHOW_BOSS_HP);
                showQiang();
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.MOVE_TO_STOP_POINT, stopPoint);
            }
        }
    }
}
