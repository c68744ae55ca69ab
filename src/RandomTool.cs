/*
 * Draws n distinct numbers from 1..total in random order using a partial Fisher–Yates shuffle; n
 * must not exceed total.
 */
using UnityEngine;

public class RandomTool : UnityInstanceBase<RandomTool>
{

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 生成序列组合
    /// </summary>
    /// <param name="total">总数</param>
    /// <param name="n">需要个数</param>
    /// <returns></returns>
    public int[] GetRandomSequence(int total, int n)
    {
        int[] array = new int[total];
        int[] curArray = new int[n];
        for (int i = 0; i < total; i++)
        {
            int k = i;
            array[i] = ++k;
        }

        int _total = total - 1;

        for (int i = 0; i < n; i++)
        {
            int x = UnityEngine.Random.Range(0, _total + 1);
            curArray[i] = array[x];
            // The picked slot is refilled with the last unpicked value and the pool shrinks, so
            // nothing repeats: with total 5, picking x = 1 returns 2 and moves 5 into slot 1.
            array[x] = array[_total];

            _total--;
        }
        return curArray;

    }
}
