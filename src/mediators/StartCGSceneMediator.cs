/*
 * Plays the opening text sequence with the cursor hidden. Six localized lines, "sceneStartCG1" to
 * "sceneStartCG6", fade in on txtPanel, stay for 2 seconds and fade out, while the camera moves
 * every tick. After the sixth line SCENE_REMOVE is raised, and the SCENE_DELETE event loads scene
 * "map0" asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.scripts.ievent;
using Assets.scripts.@global;
using Assets.scripts.model;

namespace Assets.scripts.mediators
{
    public class StartCGSceneMediator : GameBaseMediator
    {
        public GameObject txtPanel;
        public GameObject txt;
        public GameObject camera;

        private int index = 0;

        protected override void init()
        {
            Cursor.visible = false;
            Dispatcher.getInstance().addEventListener(GlobalEvent.SCENE_DELETE, deleteHandler);

            txtPanel.GetComponent<UIPanel>().alpha = 0;
            // UI_INIT_OK is raised 0.3 seconds in, and the first line starts at 1 second.
            invoke(removeHei, 0.3f);

            invoke(showMsg, 1.0f);
        }

        //黑画面过久
        private void removeHei(GameObject obj)
        {
            Dispatcher.getInstance().dispatchEvent(GlobalEvent.UI_INIT_OK);
        }

        public void OnDestroy()
        {
            Dispatcher.getInstance().removeEventListener(GlobalEvent.SCENE_DELETE, deleteHandler);
        }

        private void deleteHandler(GEvent evt)
        {
            SceneManager.LoadSceneAsync("map0");//开始第一关
        }

        private void showMsg(GameObject obj)
        {
            // Chained callbacks form the loop: showMsg, fade in, showMsgHandler, 2-second wait,
            // removeMsg, fade out, then showMsg again. When index reaches 7, the loop ends.
            index++;
            if (index > 6)
            {
                Dispatcher.getInstance().dispatchEvent(GlobalEvent.SCENE_REMOVE, 0.01f);
                return;
            }
            txt.GetComponent<UILabel>().text = GamePorxy.getInstance().getLanguage()["sceneStartCG" + index];
            danru(txtPanel, 1, 0.01f, 1, showMsgHandler);
        }

        private void showMsgHandler(GameObject obj)
        {
            invoke(removeMsg, 2f);
        }

        private void removeMsg(GameObject obj)
        {
            danchu(txtPanel, 1, 0.01f, 0, showMsg);
        }

        protected override void gameUpdate()
        {
            // Shifts the camera along x by CHANGE_SPEED each tick for the whole scene.
            camera.transform.localPosition += new Vector3(CHANGE_SPEED, 0, 0);
        }
    }
}
