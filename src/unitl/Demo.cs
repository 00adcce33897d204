/*
 * Start screen helper: shows the cursor, wipes every saved PlayerPrefs value, and on press of btn
 * opens a fixed web page and quits the application.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using System.Diagnostics;

namespace Assets.scripts.unitl
{
    class Demo: GameBaseMediator
    {

        public UnityEngine.GameObject btn;

        void Start()
        {
            UnityEngine.Cursor.visible = true;

            UIEventListener.Get(btn).onPress = btnOnPressHandler;
            UnityEngine.PlayerPrefs.DeleteAll();
        }
        void btnOnPressHandler(UnityEngine.GameObject btn, bool isDown)
        {

            if (isDown)
            {

                // UseShellExecute lets the operating system open the address with its default
                // handler.
                Process.Start(new ProcessStartInfo("https://store.steampowered.com/app/1079040/The_power_of_chaos/") { UseShellExecute = true });
                UnityEngine.Application.Quit();
                
            }
        }

    }
}
