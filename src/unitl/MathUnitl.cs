/*
 * Picks n distinct values from 0 to total-1 by a partial shuffle; n above total makes the array
 * indexing fail.
 */
using System;
using UnityEngine;

namespace Assets.scripts.unitl
{
    public class MathUnitl
    {


        public static int[] getRandomSequence(int total, int n)
        {
            int[] sourceNum = new int[total];
            int[] targetNum = new int[n];
            for (int i = 0; i < total; i++)
            {
                sourceNum[i] = i;
            }
            int length = total - 1;
            for (int i = 0; i < n; i++)
            {
                // Range's int max is exclusive, hence length+1; the last unpicked value then fills
                // the used slot, e.g. with total 5, picking slot 1 returns 1 and moves 4 there.
                int index = UnityEngine.Random.Range(0, length + 1);
                targetNum[i] = sourceNum[index];
                sourceNum[index] = sourceNum[length];
                length--;
            }

            return targetNum;

        }
 
    }
}
