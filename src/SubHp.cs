/*
 * Floating damage label: for 40 fixed steps it rises 5 local units each, fading the UIPanel by 0.1
 * on steps 31 to 40, so it ends 200 units up at zero alpha and is destroyed on step 41.
 */
using Assets.scripts.mediators;
using Assets.scripts.model;
using UnityEngine;

public class SubHp : MonoBehaviour
{
    public GameObject text;
	// Use this for initialization
	void Start () {
		
	}

    int moveNum = 0;
    private void FixedUpdate()
    {

        moveNum++;
        if (moveNum <= 40)
        {
            transform.localPosition += new Vector3(0f, 5f, 0f);

            if (moveNum > 30)
            {
                GetComponent<UIPanel>().alpha -= 0.1f;
            }

        }
        else
        {
            GameObject.Destroy(gameObject);

        }


    }
}
