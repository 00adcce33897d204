/*
 * Base behaviour for the scene's mediators, giving subclasses frame-driven tweens and timers so
 * they don't need their own loops. Start localizes every UILabel under the object, then calls the
 * subclass init hook. Each tick comes from Update when isUI is true and from FixedUpdate
 * otherwise. A tick advances fade-ins, fade-outs, scale steps, list-based moves and delayed calls,
 * in that order, and then calls gameUpdate. Scheduling methods only append records to lists. The
 * runners walk those lists from the end, so finished records can be removed during the walk and
 * callbacks can queue new work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
    public class GameBaseMediator : MonoBehaviour
    {
        protected bool isInit = false;

        protected bool aq = false;

        protected GameObject _view;

        protected GameObject clickBtn;

        protected int pageId = 0;

        protected const float CHANGE_SPEED = 0.005f;

        protected const int TALK_WAIT = 4;

        protected GameObject backgroudMusic;

        /// <summary>
        /// Chooses the driver: true runs the tick from Update with a real-time delta, false runs it
        /// from FixedUpdate with Time.deltaTime.
        /// </summary>
        public bool isUI = false;

        /// <summary>
        /// Pending fade-ins, added by danru and consumed by drRun.
        /// </summary>
        private List<DrDcObjClass> drArr = new List<DrDcObjClass>();

        /// <summary>
        /// Pending fade-outs, added by danchu and consumed by dcRun.
        /// </summary>
        private List<DrDcObjClass> dcArr = new List<DrDcObjClass>();

        /// <summary>
        /// Active fade loops from danrudanchu. Each record stays here across cycles and is never
        /// ticked itself; it only supplies settings to drHandler and dcHandler.
        /// </summary>
        private List<DrDcObjClass> ddArr = new List<DrDcObjClass>();

        /// <summary>
        /// Pending per-tick scale changes from changeScene, consumed by changeSceneRun.
        /// </summary>
        private List<ChangeSceneClass> csArr = new List<ChangeSceneClass>();

        /// <summary>
        /// Timed moves run by moveRun. Nothing in this class adds to it, so entries come from
        /// subclasses.
        /// </summary>
        protected List<MoveClass> moveArr = new List<MoveClass>();

        /// <summary>
        /// Delayed callbacks from invoke, counted down by invokeRun.
        /// </summary>
        protected List<InvokeClass> invokeArr = new List<InvokeClass>();

        /// <summary>
        /// Real seconds between the last two Update calls. It is refreshed only when isUI is true,
        /// and the timers read it only in that mode.
        /// </summary>
        private float deltaTime = 0;

        private float nowTime = 0;

        protected int invokeIndex;

        public void Start()
        {
            // Seeding the clock here makes the first UI delta measure time since Start rather than
            // since the application launched.
            nowTime = Time.realtimeSinceStartup;
            // Labels are translated before init, so subclass setup already sees the final text.
            getChild(this.gameObject);
            init();
        }

        private void getChild(GameObject obj)
        {
            
            for (int i=0;i< obj.transform.childCount;i++)
            {
                getChild(obj.transform.GetChild(i).gameObject);
            }


            foreach (Component a in obj.GetComponents<Component>())
            {
                // Components are matched by full runtime type name, so only a type whose name is
                // exactly UILabel, with no namespace, qualifies.
                if (a.GetType().ToString() == "UILabel")
                {
                    string[] languageArr = obj.GetComponent<UILabel>().text.Split('@');

                    
                    
                    if (languageArr.Length > 2)
                    {
                        
                        string str = languageArr[1];
                        obj.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()[str] ;

                    }
                 
                }
            }
            


            
        }

        protected virtual void init()
        {

        }

        /// <summary>
        /// UI objects tick once per rendered frame. The delta comes from realtimeSinceStartup,
        /// which Time.timeScale does not affect, so UI timers and moves keep running under a zero
        /// time scale. Fades and scale steps are applied per call, so their speed follows the frame
        /// rate.
        /// </summary>
        public virtual void Update()
        {
            if (!isUI)
            {
                return;
            }
            deltaTime = Time.realtimeSinceStartup - nowTime;
            nowTime = Time.realtimeSinceStartup;
            drRun();
            dcRun();
            changeSceneRun();
            moveRun();
            invokeRun();
            gameUpdate();

        }

        /// <summary>
        /// Non-UI objects tick at the physics rate, where Time.deltaTime reports the fixed step.
        /// The deltaTime field is not refreshed on this path.
        /// </summary>
        public virtual void FixedUpdate()
        {
            if (isUI)
            {
                return;
            }
            drRun();
            dcRun();
            changeSceneRun();
            moveRun();
            invokeRun();
            gameUpdate();

        }

        protected virtual void gameUpdate()
        {

        }

        /// <summary>
        /// Spawns a sound prefab from Resources at this object's position. Effect sounds are
        /// skipped when isSound equals 2, and music is skipped when isMusic is false; both cases
        /// return null, so callers must check the result. With isThisParent true the sound becomes
        /// a sibling of this object, otherwise its child, so it is destroyed along with this
        /// object.
        /// </summary>
        protected GameObject playEffMusic(string soundurl, bool isEffMsic = true, bool isThisParent = true)
        {
            if (isEffMsic && GamePorxy.getInstance().isSound == 2)
            {
                return null;
            }

            if (!isEffMsic && !GamePorxy.getInstance().isMusic)
            {
                return null;
            }

            GameObject sound = Instantiate(Resources.Load(soundurl) as GameObject, this.transform.position, Quaternion.identity);


            if (isThisParent)
            {
                sound.transform.parent = this.transform.parent;
            }
            else
            {
                sound.transform.parent = this.transform;
            }
            return sound;
        }

        /// <summary>
        /// Fades obj in by adding time to its alpha each tick until alpha reaches maxAlpha, then
        /// calls fun. The type picks the component: 0 UISprite, 1 UIPanel, 2 UITexture, 3 UILabel.
        /// The step is per tick, not a duration: from alpha 0 with the default 0.01, the fade takes
        /// 100 ticks.
        /// </summary>
        protected void danru(GameObject obj, int type, float time = 0.01f, float maxAlpha = 1f, Action<GameObject> fun = null)
        {
            // Cancels the newest unfinished fade-out of the same object, at most one, so the two
            // fades don't fight over the alpha. A record whose callback is running is marked
            // isOver and is kept.
            int length = dcArr.Count;
            if (length > 0)
            {
                for (int i = length - 1; i >= 0; i--)
                {
                    if (dcArr[i].obj == obj)
                    {
                        if (!dcArr[i].isOver)
                        {
                            dcArr.RemoveAt(i);
                            break;
                        }
                    }
                }
            }


            DrDcObjClass obji = new DrDcObjClass();
            obji.obj = obj;
            obji.type = type;
            obji.time = time;
            obji.maxAlpha = maxAlpha;
            obji.fun = fun;
            drArr.Add(obji);
        }

        //淡入
        private void drRun()
        {
            // Records are visited from the end, so RemoveAt does not skip the next one. A record
            // whose type is not 0 to 3 matches no case and stays in the list unchanged.
            int length = drArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (drArr[i] != null)
                {
                    switch (drArr[i].type)
                    {
                        case 0:
                            {

                                drArr[i].obj.GetComponent<UISprite>().alpha += drArr[i].time;
                                if (drArr[i].obj.GetComponent<UISprite>().alpha >= drArr[i].maxAlpha)
                                {
                                    // isOver is set before the callback because the callback may
                                    // call danchu. danchu's cancel loop must then skip this record
                                    // rather than remove it before the RemoveAt below uses index
                                    // i.
                                    if (drArr[i].fun != null)
                                    {
                                        drArr[i].isOver = true;
                                        drArr[i].fun(drArr[i].obj);
                                    }
                                    drArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 1:
                            {

                                drArr[i].obj.GetComponent<UIPanel>().alpha += drArr[i].time;
                                if (drArr[i].obj.GetComponent<UIPanel>().alpha >= drArr[i].maxAlpha)
                                {
                                    if (drArr[i].fun != null)
                                    {
                                        drArr[i].isOver = true;
                                        drArr[i].fun(drArr[i].obj);
                                    }
                                    drArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 2:
                            {

                                drArr[i].obj.GetComponent<UITexture>().alpha += drArr[i].time;
                                if (drArr[i].obj.GetComponent<UITexture>().alpha >= drArr[i].maxAlpha)
                                {
                                    if (drArr[i].fun != null)
                                    {
                                        drArr[i].isOver = true;
                                        drArr[i].fun(drArr[i].obj);
                                    }
                                    drArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 3:
                            {

                                drArr[i].obj.GetComponent<UILabel>().alpha += drArr[i].time;
                                if (drArr[i].obj.GetComponent<UILabel>().alpha >= drArr[i].maxAlpha)
                                {
                                    if (drArr[i].fun != null)
                                    {
                                        drArr[i].isOver = true;
                                        drArr[i].fun(drArr[i].obj);
                                    }
                                    drArr.RemoveAt(i);
                                }

                            }
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Mirror of danru: subtracts time from the alpha each tick until alpha is at or below
        /// minAlpha, then calls fun, using the same type codes.
        /// </summary>
        protected void danchu(GameObject obj, int type, float time = 0.01f, float minAlpha = 0f, Action<GameObject> fun = null)
        {


            // Cancels the newest unfinished fade-in of the object, so a pending fade-in cannot
            // undo this fade-out.
            int length = drArr.Count;
            if (length > 0)
            {
                for (int i = length - 1; i >= 0; i--)
                {
                    if (drArr[i].obj == obj)
                    {
                        if (!drArr[i].isOver)
                        {
                            drArr.RemoveAt(i);
                            break;
                        }

                    }
                }
            }







            DrDcObjClass obji = new DrDcObjClass();
            obji.obj = obj;
            obji.type = type;
            obji.time = time;
            obji.minAlpha = minAlpha;
            obji.fun = fun;
            dcArr.Add(obji);
        }
        //淡出
        private void dcRun()
        {

            // Same backward walk as drRun. The isOver mark lets a callback call danru without its
            // cancel loop removing the record that is finishing.
            int length = dcArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (dcArr[i] != null)
                {
                    switch (dcArr[i].type)
                    {
                        case 0:
                            {

                                dcArr[i].obj.GetComponent<UISprite>().alpha -= dcArr[i].time;
                                if (dcArr[i].obj.GetComponent<UISprite>().alpha <= dcArr[i].minAlpha)
                                {
                                    if (dcArr[i].fun != null)
                                    {
                                        dcArr[i].isOver = true;
                                        dcArr[i].fun(dcArr[i].obj);
                                    }
                                    dcArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 1:
                            {

                                dcArr[i].obj.GetComponent<UIPanel>().alpha -= dcArr[i].time;
                                if (dcArr[i].obj.GetComponent<UIPanel>().alpha <= dcArr[i].minAlpha)
                                {
                                    if (dcArr[i].fun != null)
                                    {
                                        dcArr[i].isOver = true;
                                        dcArr[i].fun(dcArr[i].obj);
                                    }
                                    dcArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 2:
                            {

                                dcArr[i].obj.GetComponent<UITexture>().alpha -= dcArr[i].time;
                                if (dcArr[i].obj.GetComponent<UITexture>().alpha <= dcArr[i].minAlpha)
                                {
                                    if (dcArr[i].fun != null)
                                    {
                                        dcArr[i].isOver = true;
                                        dcArr[i].fun(dcArr[i].obj);
                                    }
                                    dcArr.RemoveAt(i);
                                }

                            }
                            break;
                        case 3:
                            {
                                dcArr[i].obj.GetComponent<UILabel>().alpha -= dcArr[i].time;
                                if (dcArr[i].obj.GetComponent<UILabel>().alpha <= dcArr[i].minAlpha)
                                {
                                    if (dcArr[i].fun != null)
                                    {
                                        dcArr[i].isOver = true;
                                        dcArr[i].fun(dcArr[i].obj);
                                    }
                                    dcArr.RemoveAt(i);
                                }

                            }
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Loops obj between maxAlpha and minAlpha. The ddArr record holds the settings. The first
        /// fade-in ends in drHandler, which starts a fade-out; that fade-out ends in dcHandler,
        /// which starts the next fade-in or finishes. A times of -1 loops until removeDanrudanchu;
        /// otherwise times is the number of in-out cycles. oneTimesFun runs after each completed
        /// fade-out, and fun runs once at the end.
        /// </summary>
        protected void danrudanchu(GameObject obj, int type, float time = 0.01f, int times = -1, float maxAlpha = 1f, float minAlpha = 0f, Action<GameObject> oneTimesFun = null, Action<GameObject> fun = null)
        {
            DrDcObjClass ard = new DrDcObjClass();
            ard.obj = obj;
            ard.type = type;
            ard.time = time;
            ard.maxAlpha = maxAlpha;
            ard.minAlpha = minAlpha;
            ard.fun = fun;
            ard.times = times;
            ard.oneTimesFun = oneTimesFun;
            ddArr.Add(ard);

            danru(obj, type, time, maxAlpha, drHandler);
        }

        /// <summary>
        /// Finds the newest loop record for the object and follows the finished fade-in with a
        /// fade-out using its settings. With no matching record, the chain stops here.
        /// </summary>
        private void drHandler(GameObject obj)
        {



            int length = ddArr.Count;
            if (length == 0)
            {
                return;
            }

            for (int i = length - 1; i >= 0; i--)
            {
                if (ddArr[i].obj == obj)
                {
                    danchu(ddArr[i].obj, ddArr[i].type, ddArr[i].time, ddArr[i].minAlpha, dcHandler);

                    return;
                }
            }
        }

        private void dcHandler(GameObject obj)
        {



            int length = ddArr.Count;
            if (length == 0)
            {
                return;
            }

            for (int i = length - 1; i >= 0; i--)
            {
                if (ddArr[i].obj == obj)
                {
                    // Endless loop: restart the fade-in, then report the finished cycle. The count
                    // is never touched.
                    if (ddArr[i].times == -1)
                    {
                        danru(ddArr[i].obj, ddArr[i].type, ddArr[i].time, ddArr[i].maxAlpha, drHandler);
                        if (ddArr[i].oneTimesFun != null)
                        {
                            ddArr[i].oneTimesFun(ddArr[i].obj);
                        }
                        break;
                    }
                    // Worked count: with times 2, the first fade-out leaves 1 and restarts. The
                    // second leaves 0, so oneTimesFun and fun run and the record is dropped.
                    // Starting values of 1 and 0 both end after one cycle.
                    ddArr[i].times--;
                    if (ddArr[i].times > 0)
                    {
                        danru(ddArr[i].obj, ddArr[i].type, ddArr[i].time, ddArr[i].maxAlpha, drHandler);
                        if (ddArr[i].oneTimesFun != null)
                        {
                            ddArr[i].oneTimesFun(ddArr[i].obj);
                        }
                        break;
                    }
                    if (ddArr[i].oneTimesFun != null)
                    {
                        ddArr[i].oneTimesFun(ddArr[i].obj);
                    }


                    if (ddArr[i].fun != null)
                    {
                        ddArr[i].isOver = true;
                        ddArr[i].fun(ddArr[i].obj);
                    }
                    ddArr.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Stops a loop at once by dropping the newest loop record and the newest pending fade-in
        /// and fade-out for obj, at most one of each. Alpha stays wherever it was, and no callback
        /// runs.
        /// </summary>
        protected void removeDanrudanchu(GameObject obj)
        {
            int length = ddArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (ddArr[i].obj == obj)
                {
                    ddArr.RemoveAt(i);
                    break;
                }
            }


            length = drArr.Count;
            for (int i = length - 1; i >= 0; i--)
            {
                if (drArr[i].obj == obj)
                {
                    drArr.RemoveAt(i);
                    break;
                }
            }


            length = dcArr.Count;
            for (int i = length - 1; i >= 0; i--)
            {
                if (dcArr[i].obj == obj)
                {
                    dcArr.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Changes obj's x and y scale by footLong every tick, growing for type 0 and shrinking for
        /// type 1, and always sets the z scale to 1. frame is the number of ticks: with footLong
        /// 0.05 and frame 10, the scale changes by 0.5 before fun runs. The default of -1, or 0,
        /// never counts down, so such an entry runs until removeChangeScene.
        /// </summary>
        protected void changeScene(GameObject obj, int type, float footLong, int frame = -1, Action<GameObject> fun = null)
        {
            ChangeSceneClass obji = new ChangeSceneClass();
            obji.obj = obj;
            obji.type = type;
            obji.footLong = footLong;
            obji.frame = frame;
            obji.fun = fun;
            csArr.Add(obji);
        }

        private void changeSceneRun()
        {
            int length = csArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (csArr[i] != null)
                {
                    switch (csArr[i].type)
                    {
                        case 0:
                            {
                                csArr[i].obj.transform.localScale = new Vector3(csArr[i].obj.transform.localScale.x + csArr[i].footLong, csArr[i].obj.transform.localScale.y + csArr[i].footLong, 1);
                            }
                            break;
                        case 1:
                            {
                                csArr[i].obj.transform.localScale = new Vector3(csArr[i].obj.transform.localScale.x - csArr[i].footLong, csArr[i].obj.transform.localScale.y - csArr[i].footLong, 1);

                            }
                            break;
                    }
                    // The step is applied before counting, so frame 10 gives exactly ten steps.
                    if (csArr[i].frame > 0)
                    {
                        csArr[i].frame--;
                        if (csArr[i].frame == 0)
                        {
                            if (csArr[i].fun != null)
                            {
                                csArr[i].fun(csArr[i].obj);
                            }
                            csArr.RemoveAt(i);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Ends every scale change of obj on the next tick by setting its count to 1. One last step
        /// is applied, fun is called and the entry is removed.
        /// </summary>
        protected void removeChangeScene(GameObject obj)
        {
            int length = csArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (csArr[i].obj == obj)
                {
                    csArr[i].frame = 1;
                }
            }
        }

        /// <summary>
        /// Moves obj's local position to (tx, ty, 0) over frame/60 seconds, so the default 50
        /// frames take about 0.83 s whatever the real frame rate. It runs as a coroutine, not
        /// through moveArr. A non-positive frame is only logged, and fun is never called.
        /// </summary>
        protected void moveTo(GameObject obj, float tx, float ty, int frame = 50, Action<GameObject> fun = null)
        {
            if (frame <= 0)
            {
                Debug.Log("frame not > 0");
                return;
            }



            float _timeDur = frame / 60f;

            StartCoroutine(MoveObject(obj.transform.localPosition, new Vector3(tx, ty, 0), _timeDur, obj, fun));
        }

        /// <summary>
        /// Advances each entry by the active delta and interpolates this component's own transform;
        /// the entry's obj is only handed to fun. Lerp clamps its factor at 1, so the tick on which
        /// dur passes time lands on endPos. The following tick calls fun and removes the entry.
        /// </summary>
        private void moveRun()
        {
            int length = moveArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (moveArr[i] != null)
                {
                    if (moveArr[i].dur <= moveArr[i].time)
                    {
                        if (isUI)
                        {
                            moveArr[i].dur += deltaTime;
                        }
                        else
                        {
                            moveArr[i].dur += Time.deltaTime;
                        }
                        transform.localPosition = Vector3.Lerp(moveArr[i].startPos, moveArr[i].endPos, moveArr[i].dur / moveArr[i].time);
                    }
                    else
                    {
                        if (moveArr[i].fun != null)
                        {
                            moveArr[i].fun(moveArr[i].obj);
                        }
                        moveArr.RemoveAt(i);
                    }
                }
            }
        }



        /// <summary>
        /// Resumed once per rendered frame, whatever isUI is. In UI mode it reads the deltaTime
        /// field refreshed by Update. Once i passes time, the Lerp clamp puts obj exactly on
        /// endPos, and fun runs on the following frame. Unity stops the coroutine if this object is
        /// disabled or destroyed, and then fun is not called.
        /// </summary>
        private IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time, GameObject obj, Action<GameObject> fun = null)
        {
            float i = 0f;//记时器  
            while (i <= time)
            {
                if (isUI)
                {
                    i += deltaTime;
                }
                else
                {
                    i += Time.deltaTime;
                }
                
                // Moves the given object, which is then handed to the callback.
                obj.transform.localPosition = Vector3.Lerp(startPos, endPos, i / time);
                yield return null;
            }

            if (fun != null)
            {
                fun(obj);
            }

        }

        /// <summary>
        /// Counts each timer down by the active delta and fires it once the remaining time is zero
        /// or below. A callback that calls invoke appends past the walked range, so the new timer
        /// starts next tick and the RemoveAt index stays valid. For example, a 3 s timer with 0.5 s
        /// deltas fires on the sixth tick.
        /// </summary>
        protected virtual void invokeRun()
        {
            int length = invokeArr.Count;
            if (length == 0)
            {
                return;
            }
            for (int i = length - 1; i >= 0; i--)
            {
                if (invokeArr[i] != null)
                {
                    if (isUI)
                    {
                        invokeArr[i].endTimer -= deltaTime;
                    }
                    else
                    {
                        invokeArr[i].endTimer -= Time.deltaTime;
                    }

                    
                    if (invokeArr[i].endTimer <= 0)
                    {
                        if (invokeArr[i].fun != null)
                        {
                            invokeArr[i].fun(invokeArr[i].obj);
                        }
                        invokeArr.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Schedules fun(obj) after times seconds of the active clock. obj defaults to null, so
        /// callbacks must accept a null argument. A zero delay fires on the next tick.
        /// </summary>
        protected void invoke(Action<GameObject> fun, float times, GameObject obj = null)
        {
            InvokeClass obji = new InvokeClass();
            obji.obj = obj;
            obji.fun = fun;
            obji.times = times;
            obji.endTimer = obji.times;
            invokeArr.Add(obji);
        }





        /// <summary>
        /// Record for moveRun: time is the total duration in seconds, and dur is the seconds
        /// elapsed so far.
        /// </summary>
        protected class MoveClass
        {
            public GameObject obj;
            public Action<GameObject> fun;
            public float time;
            public float dur;
            public Vector3 startPos;
            public Vector3 endPos;
        }


        /// <summary>
        /// Record shared by fades and loops: time is the alpha step per tick, times is the
        /// remaining cycles (-1 means endless), and isOver marks a record whose finish callback is
        /// running.
        /// </summary>
        private class DrDcObjClass
        {
            public GameObject obj;
            public int type;
            public float time;
            public float maxAlpha;
            public float minAlpha;
            public Action<GameObject> oneTimesFun;
            public Action<GameObject> fun;
            public int times;
            public bool isOver = false;
        }

        /// <summary>
        /// footLong is the scale step per tick. frame counts the ticks left; a value of 0 or less
        /// never ends.
        /// </summary>
        private class ChangeSceneClass
        {
            public GameObject obj;
            public int type;
            public float footLong;
            public Action<GameObject> fun;
            public int frame;
        }



        /// <summary>
        /// endTimer holds the seconds left and starts equal to times.
        /// </summary>
        protected class InvokeClass
        {
            public GameObject obj;
            public Action<GameObject> fun;
            public float times;
            public long startTime;
            public float endTimer;
        }
    }
}
