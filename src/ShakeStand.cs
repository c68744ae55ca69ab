/*
 * Stand that keeps jumping to random spots on its own side. Each coroutine round waits 0.2 to 1.2
 * s, then moves in 0.16 s to an x 1.5 to 3 from centre (negative on the left) and a y within ±2.
 * When the move completes, the next round starts.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ShakeStand : IStand
{
    float speed = 0.16f;
    protected override void Start()
    {
        base.Start();

        switch (mHorType)
        {
            case HorType.Left:
                StartCoroutine(MShakeAnim(mHorType, Random.Range(0.2f, 1.2f)));
                break;
            case HorType.Right:
                StartCoroutine(MShakeAnim(mHorType, Random.Range(0.2f, 1.2f)));
                break;
        }
    }

    IEnumerator MShakeAnim(HorType horType, float waitTime)
    {
        float ranX = 0;
        // Both sides are rolled; only the one matching horType is used.
        float ranLX = Random.Range(-3f, -1.5f);
        float ranRX = Random.Range(1.5F, 3f);
        switch (horType)
        {
            case HorType.Left:
                ranX = ranLX;
                break;
            case HorType.Right:
                ranX = ranRX;
                break;
        }
        yield return new WaitForSeconds(waitTime);
        float ranY = Random.Range(-2f, 2f);
        transform.DOMove(new Vector3(ranX, ranY, 0), speed).OnComplete(() =>
        {
            StartCoroutine(MShakeAnim(mHorType, Random.Range(0.2f, 1.2f)));
        });
    }
}
