/*
 * Builds the title scene UI by creating four panels under "UI Root/Camera". startPanel stays in
 * view, while the la, ctr and save panels are parked 1920 along x until their menu buttons bring
 * them in. UI_INIT_OK is raised only after all four panels exist.
 */
using UnityEngine;
using Assets.scripts.@global;
using Assets.scripts.ievent;

namespace Assets.scripts.mediators
{
    public class StartSceneMediator : GameBaseMediator
    {
        private GameObject startUI;
        private GameObject ctrUI;
        private GameObject laUI;
        private GameObject saveUI;

        protected override void init()
        {
            Cursor.visible = true;
            //init start panel
            startUI = CreatUI.getInstance().creatPanel("ui/startPanel", "UI Root/Camera");
            laUI = CreatUI.getInstance().creatPanel("ui/laPanel", "UI Root/Camera");
            laUI.transform.localPosition = new Vector3(1920, 0, 0);
            ctrUI = CreatUI.getInstance().creatPanel("ui/ctrPanel", "UI Root/Camera");
            ctrUI.transform.localPosition = new Vector3(1920, 0, 0);
            saveUI = CreatUI.getInstance().creatPanel("ui/savePanel", "UI Root/Camera");
            saveUI.transform.localPosition = new Vector3(1920, 0, 0);

            Dispatcher.getInstance().dispatchEvent(GlobalEvent.UI_INIT_OK);
        }

        public void OnDestroy()
        {
        }

        protected override void gameUpdate()
        {

        }
    }
}
