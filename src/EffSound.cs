/*
 * Schedules its own destruction through the base class invoke, passing destoryNum divided by 60,
 * so the default 200 gives about 3.33.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

public class EffSound : GameBaseMediator
{
    public int destoryNum = 200;
    void Start()
    {
        float num = (float)destoryNum / 60;
        invoke(remove, num);
    }
    void remove(GameObject obj)
    {
        GameObject.Destroy(gameObject);


    }

}
