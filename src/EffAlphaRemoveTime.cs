/*
 * Waits destoryTime seconds, then fades the SpriteRenderer out by 0.1 alpha each time gameUpdate
 * runs and destroys the object once alpha reaches zero, which takes about ten updates from full
 * alpha.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

public class EffAlphaRemoveTime : GameBaseMediator
{
    public float destoryTime = 1.2f;

    bool isRemove;

    void Start()
    {

        Invoke("remove", destoryTime);
    }
    void remove()
    {
        isRemove = true;


    }
    protected override void gameUpdate()
    {
        if (isRemove)
        {
           
            GetComponent<SpriteRenderer>().color -= new Color(0,0,0,0.1f);
            if(GetComponent<SpriteRenderer>().color.a <= 0)
            {
                GameObject.Destroy(gameObject);
            }
        }
    }
}
